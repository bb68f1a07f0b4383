/*
 * Ends a fishing round: it totals coins for the fish on the hook, lets the player collect them or
 * triple them with a rewarded video, and then routes either to the new-fish panel or back to the
 * game scene. OnEnable resets the round state, refreshes the balance and MAX badge, and reads the
 * caught fish from HookCtrl. Collecting compares stored per-fish counts with the baseline kept in
 * GameManager's newFishList to detect unlocks, and the balance label scrolls through ScrollNumber
 * before the next screen opens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OverPanelCtrl : MonoBehaviour
{
    private Text _moneyLab;
    private Text _maxLab;
    private Text _coinNum;
    private Text _coinLab;
    private Text _collectText;
    private Text _doubleText;
    private Transform _doubleBtn;
    private int _sum;
    private bool _collected;

    private void Awake()
    {
        _moneyLab = transform.Find("MoneyLab").GetComponent<Text>();
        _maxLab = transform.Find("MaxLab").GetComponent<Text>();
        _coinNum = transform.Find("CoinNum").GetComponent<Text>();
        _coinLab = transform.Find("CoinLab").GetComponent<Text>();
        _collectText = transform.Find("CollectBtn/Text").GetComponent<Text>();
        _doubleText = transform.Find("DoubleBtn/Text").GetComponent<Text>();
        _doubleBtn = transform.Find("DoubleBtn");

        // The balance text starts as "$" plus a grouped number because ScrollNumber strips the
        // first character and parses the rest on every later scroll.
        _moneyLab.text = "$" + string.Format("{0:N0}", GameData.GetCoin());
    }

    private void OnEnable()
    {
        //停用collectPanel中的countImg
        UIManager.Instance.collectPanel.GetComponent<CollectPanelCtrl>().hideCountImg();
        //显示总金钱数
        showOverPanelMsg();
        _ifShowMax();
        //播放广告
        Advertisement.Instance.ShowAdmobBar();
        Advertisement.Instance.ShowInterstitialInDuration();
        
        //显示的Text
        _coinLab.text = GameData.ShowEnglishVersion ? "<size=80>COIN EARNED</size>" : "获得金币";
        _collectText.text = GameData.ShowEnglishVersion ? "<size=50>CLAIM</size>" : "收集";
        _doubleText.text = GameData.ShowEnglishVersion ? "TRIPLE" : "三倍收益";
        
        // Reset on each enable so a new round starts from zero and can be collected once.
        _sum = 0;
        _collected = false;
        for (var i = 0; i < HookCtrl.Instance.fishList.Count; i++)
        {
            var fishIndex = HookCtrl.Instance.fishList[i].GetComponent<FishCtrl>().fishIndex;
            // Indices above 30 pay 200 per step past 30, others 100 per index; e.g. fish 35 gives
            // 5 * 200 = 1000 and fish 12 gives 12 * 100 = 1200.
            if (fishIndex > 30)
            {
                fishIndex = fishIndex - 30;
                _sum += fishIndex * 200;
            }
            else
                _sum += fishIndex * 100;
        }

        _coinNum.text = "+" + string.Format("{0:N0}", _sum) + "$";
        
        //双倍三倍按钮动画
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

    private bool _isUnlockNewFish()
    {
        // Entries 0 to 29 of newFishList must already hold each fish's count from before the
        // round; only a rise of exactly one appends that fish's number (i + 1) after them.
        for (var i = 0; i < 30; i++)
        { 
            var oldCount = GameManager.Instance.newFishList[i];  //发现前鱼的基数
            var newCount = PlayerPrefs.GetInt(GameData.FISH + (i + 1), 0);   //最新的基数
            if ((newCount - oldCount) == 1) //相差为 1 则加鱼
                GameManager.Instance.newFishList.Add(i + 1);
        }

        // More than 30 entries means at least one fish number was appended.
        if (GameManager.Instance.newFishList.Count > 30) return true;
        return false;
    }

    //收集按钮
    public void onCollectBtnClk()
    {
        // One collect a round: a second click during the scroll would add the sum again.
        if (_collected) return;
        _collected = true;
        AudioManager.Instance.playWhichClip((int) GameData.Sound.open);
        GameData.AddCoin(_sum);
        // With new fish, the label scroll is followed by a 0.5 s pause before the new-fish panel
        // opens; otherwise the whole list, baseline included, is cleared and the game scene
        // reloads.
        if (_isUnlockNewFish())
        {
            ScrollNumber.Instance.scrollNumber(_moneyLab, GameData.GetCoin(), true, .5f, () =>
            {
                UIManager.Instance.showNewFishPanel();
                gameObject.SetActive(false);
            });
        }
        else
        {
            ScrollNumber.Instance.scrollNumber(_moneyLab, GameData.GetCoin(), true, 0f, () =>
            {
                GameManager.Instance.newFishList.Clear();
                SceneManager.LoadSceneAsync(GameData.SCENE_GAME);
            });
        }
      
    }

    ////双倍按钮
    public void onDubleBtnClk()
    {
        AudioManager.Instance.playWhichClip((int) GameData.Sound.open);
        Advertisement.Instance.FlurryLogEvent(1002);

        // On a successful video only the pending sum is tripled and shown; coins are added only by
        // onCollectBtnClk, so the tripled sum counts only if collect has not yet been clicked.
        Advertisement.Instance.rewardedDelegate = delegate(string type)
        {
            //如果观看回调成功
            //金币增加，文本改变
            _sum *= 3;
            _coinNum.text = "+" + string.Format("{0:N0}", _sum) + "$";
            _doubleBtn.gameObject.SetActive(false);
        };
        Advertisement.Instance.ShowRewardedVideo();
    }

    //展示左上角的MAX图，更新overPanel中的金币上限
    private void _ifShowMax()
    {
        // The badge shows once the balance is at or above MAX_COIN; the two branches differ only
        // in the label text.
        if (GameData.ShowEnglishVersion)
        {
            if (GameData.GetCoin() >= GameData.MAX_COIN)
            {
                _maxLab.text = "MAX";
                _maxLab.gameObject.SetActive(true);
            }
            else
                _maxLab.gameObject.SetActive(false);
        }
        else
        {
            if (GameData.GetCoin() >= GameData.MAX_COIN)
            {
                _maxLab.text = "最大";
                _maxLab.gameObject.SetActive(true);
            }
            else
                _maxLab.gameObject.SetActive(false);
        }
    }

    //刷新overPanel中的余额
    public void showOverPanelMsg()
    {
        // Scrolls from the label's current value to the stored balance with no pause, then
        // rechecks the badge; called on enable and by OffPanelCtrl after offline coins are added.
        ScrollNumber.Instance.scrollNumber(_moneyLab, GameData.GetCoin(), true, 0f, () => { _ifShowMax(); });
    }
}
