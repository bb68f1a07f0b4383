/*
 * Shows the coins earned while the app was away and lets the player collect them, or first double
 * them by watching a rewarded video. OnEnable computes the amount once from the offline minutes
 * and starts an endless wobble on the double button; collecting adds the stored amount, refreshes
 * whichever of the main and over panels is active, and closes the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OffPanelCtrl : MonoBehaviour
{
    private Text _coinNum;
    private Text _offLab;
    private Text _collectText;
    private Text _doubleText;
    private Transform _doubleBtn;
    private int _offNum;

    private void Awake()
    {
        _coinNum = transform.Find("CoinNum").GetComponent<Text>();
        _offLab = transform.Find("OffLab").GetComponent<Text>();
        _collectText = transform.Find("CollectBtn/Text").GetComponent<Text>();
        _doubleText = transform.Find("DoubleBtn/Text").GetComponent<Text>();
        _doubleBtn = transform.Find("DoubleBtn");
    }

    private void OnEnable()
    {
        Advertisement.Instance.ShowAdmobBar();
       
        //获得要显示的文本
        _offLab.text = GameData.ShowEnglishVersion ? "<size=80>COIN EARNED</size>" : "离线收益";
        _collectText.text = GameData.ShowEnglishVersion ? "<size=50>CLAIM</size>" : "收集";
        _doubleText.text = GameData.ShowEnglishVersion ? "<size=50>DOUBLE</size>" : "双倍收益";

        //获得金币数相应文本
        _offNum = GameData.GetOffLineDurationByMin() * GameData.GetOff();
        _coinNum.text = "+" + string.Format("{0:N0}", _offNum) + "$";
        
        //双倍按钮动画
        (DOTween.Sequence()
                .Append(_doubleBtn.DOScale(Vector3.one*1.2f, .4f).SetEase(Ease.Linear))
                .Join(_doubleBtn.DOLocalRotate(new Vector3(0f, 0f, 3f), .4f).SetEase(Ease.Linear))
                .Append(_doubleBtn.DOScale(Vector3.one, .4f).SetEase(Ease.Linear))
                .Join(_doubleBtn.DOLocalRotate(new Vector3(0f, 0f, 0f), .4f).SetEase(Ease.Linear))
                .Append(_doubleBtn.DOScale(Vector3.one*1.2f, .4f).SetEase(Ease.Linear))
                .Join(_doubleBtn.DOLocalRotate(new Vector3(0f, 0f, -3f), .4f).SetEase(Ease.Linear))
                .Append(_doubleBtn.DOScale(Vector3.one, .4f).SetEase(Ease.Linear))
                .Join(_doubleBtn.DOLocalRotate(new Vector3(0f, 0f, 0f), .4f).SetEase(Ease.Linear)))
            .SetLoops(-1);
    }

    //收集按钮
    public void onCollectBtnClk()
    {
        // Coins come from _offNum as it stands at click time, so after a finished double video
        // this adds the doubled amount.
        AudioManager.Instance.playWhichClip((int) GameData.Sound.open);
        //增加金币数量
        GameData.AddCoin(_offNum);
        //渐入场景
        FadeScene.Instance.fadeScene();
        
        // Only panels currently shown are refreshed, so their balance labels scroll to the new
        // total.
        if(UIManager.Instance.mainPanel.gameObject.activeSelf)
        UIManager.Instance.mainPanel.GetComponent<MainPanelCtrl>().showMainPanelMsg();
        
        //如果现在overPanel展示状态才会跟随着刷新
        if (UIManager.Instance.overPanel.gameObject.activeSelf)
            UIManager.Instance.overPanel.GetComponent<OverPanelCtrl>().showOverPanelMsg();
        
        //关闭offPanel
        gameObject.SetActive(false);
    }
    //双倍按钮
    public void onDubleBtnClk()
    {
        AudioManager.Instance.playWhichClip((int) GameData.Sound.open);
     
        // Runs when the rewarded video reports success; it only doubles the pending amount,
        // updates the label and hides the button, so the coins are still added by a later collect
        // click.
        Advertisement.Instance.rewardedDelegate = delegate(string type)
        {
            //如果观看回调成功
            //金币增加，文本改变
            _offNum *= 2;
            _coinNum.text = "+" + string.Format("{0:N0}", _offNum) + "$";
            //渐入场景
            FadeScene.Instance.fadeScene();
            
            if (UIManager.Instance.mainPanel!=null)
            {
                UIManager.Instance.mainPanel.GetComponent<MainPanelCtrl>().showMainPanelMsg();
            }

            _doubleBtn.gameObject.SetActive(false);
        };
        Advertisement.Instance.ShowRewardedVideo();
    }

    private void OnDisable()
    {
        Advertisement.Instance.HideAdmobBar();
    }
    private void OnDestroy()
    {
        Advertisement.Instance.HideAdmobBar();
    }
}
