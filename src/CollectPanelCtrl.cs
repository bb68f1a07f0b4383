/*
 * Drives the catch panel: a counter of fish caught against net capacity, and floating money labels
 * drawn from the "Text" pool. showFloatingText bumps the counter and labels each catch at its
 * world position as it happens. runFloatingText later plays clip 8 and walks the hooked fish list,
 * fading each fish and labelling its value. It then stops the clip, sets the game state to Idle
 * and opens the over panel.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CollectPanelCtrl : MonoSingleton<CollectPanelCtrl>
{
    private HookCtrl _hookCtrl;
    private Transform _countImg;
    private Text _countNum;
    private int _num;
    private void Awake()
    {
        _countImg = transform.Find("CountImg");
        _countNum = _countImg.Find("CountNum").GetComponent<Text>();
    }

    private void OnEnable()
    {
        // On first activation Start runs after this and hides the count image again.
        showCountNum();
        Advertisement.Instance.ShowAdmobBar();
    }

    public void hideCountImg()
    {
        _countImg.gameObject.SetActive(false);
    }

    private void Start()
    {
        _hookCtrl = HookCtrl.Instance;
        _countImg.gameObject.SetActive(false);
    }

    public void showCountNum()
    {
        _countImg.gameObject.SetActive(true);
        _countNum.text = _num + "/" + GameData.GetNet();
    }

    public void showFloatingText(int num, Vector3 objWorldPos)
    {
        // Each call counts one catch; with net 5, the third call shows 3/5.
        _num++;
        showCountNum();
        var textPrefab = PoolManager.Instance.spawnFromPool("Text", Vector3.zero, Quaternion.identity);
        var textRect = textPrefab.transform as RectTransform;
        textRect.SetParent(transform, false);
        FloatingText floatingText = textRect.GetComponent<FloatingText>();
        floatingText.showContent(num);
        // The world position is converted to screen coordinates because the label lives in this
        // panel's UI space.
        var fishRectPos = Camera.main.WorldToScreenPoint(objWorldPos);
        textRect.position = fishRectPos;
    }

    private IEnumerator _runFloatingText()
    {
        // With no fish caught, the wrap-up runs at once and the loop below does nothing.
        if(_hookCtrl.fishList.Count == 0)
        {
            AudioManager.Instance.stopWhichClip(8);
            GameState.currentState = GameState.State.Idle;
            yield return new WaitForSeconds(0.5f);
            UIManager.Instance.showOverPanel();
        }
        for (var i = 0; i < _hookCtrl.fishList.Count; i++)
        {
            // One sequence a fish: a sequence that has started takes nothing more, and DOTween
            // recycles it once it completes.
            var seq = DOTween.Sequence();
            seq.SetAutoKill(true);
            var fishOfIndex = _hookCtrl.fishList[i];
            // The renderer is re-enabled so the fish is visible while it fades and drops to y -1.
            fishOfIndex.GetComponent<SpriteRenderer>().enabled = true;
            seq.Append(fishOfIndex.GetComponent<SpriteRenderer>().DOFade(0, 0.2f).SetEase(Ease.InQuart))
                .Join(fishOfIndex.DOMoveY(-1, 0.2f));
            var textPrefab = PoolManager.Instance.spawnFromPool("Text", Vector3.zero,
                Quaternion.identity);
            var textRect = textPrefab.transform as RectTransform;
            textRect.SetParent(transform, false);
            var fishIndex = fishOfIndex.GetComponent<FishCtrl>().fishIndex;
            // Deep fish (index above 30) are valued at (index - 30) * 2: index 32 gives 4, shown
            // as $400, while index 3 shows $300.
            if (fishIndex > 30)
            {
                fishIndex = (fishIndex - 30) * 2;
            }

            FloatingText floatingText = textRect.GetComponent<FloatingText>();
            floatingText.showContent(fishIndex * 100);
            var fishRectPos = Camera.main.WorldToScreenPoint(_hookCtrl.transform.position);
            textRect.position = fishRectPos;
            // Labels appear 0.1 s apart.
            yield return new WaitForSeconds(0.1f);
            // After the last fish's label, the same wrap-up as the empty case runs.
            if (i == _hookCtrl.fishList.Count - 1)
            {
                AudioManager.Instance.stopWhichClip(8);
                GameState.currentState = GameState.State.Idle;
                yield return new WaitForSeconds(0.5f);
                UIManager.Instance.showOverPanel(); 
            }
        }
    }

    public void runFloatingText()
    {
        // Clip 8 plays for the whole tally and is stopped by the coroutine.
        AudioManager.Instance.playWhichClip(8);
        StartCoroutine(_runFloatingText());
    }
}
