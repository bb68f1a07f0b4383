/*
 * Presents each fish unlocked in the last round, one per second, then offers a claim button that
 * returns to the game scene. OnEnable hides the button, sets the language texts and runs
 * showNewFish over GameManager's newFishList, while Update spins the two halos in opposite
 * directions at 50 degrees per second. Clicking claim clears that shared list and reloads the game
 * scene; a banner ad is shown while the panel is active.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewFishPanelCtrl : MonoBehaviour
{
    private Transform _claimBtn;
    private RectTransform _fishImg;
    private Transform _leftHalo;
    private Transform _rightHalo;
    private Text _claimText;
    private Text _congText;

    private void Awake()
    {
        _claimBtn = transform.Find("ClaimBtn");
        _fishImg = transform.Find("FishImg").GetComponent<RectTransform>();
        _leftHalo = transform.Find("Halo/LeftHalo");
        _rightHalo = transform.Find("Halo/RightHalo");
        _claimText = transform.Find("ClaimBtn/Text").GetComponent<Text>();
        _congText = transform.Find("CongImg/Text").GetComponent<Text>();
    }

    private void OnEnable()
    {
        // Zero scale keeps the button hidden until the last fish has finished growing; if the list
        // has no entry past index 29 the loop never runs and the button stays hidden.
        _claimBtn.localScale = Vector3.zero;
        _claimText.text = GameData.ShowEnglishVersion ? "<size=50>CLAIM</size>" : "领取";
        _congText.text = GameData.ShowEnglishVersion ? "<size=35>FISH GAINED</size>" : "恭喜获得";
        StartCoroutine(showNewFish(GameManager.Instance.newFishList));
        Advertisement.Instance.ShowAdmobBar();
    }

    private void Update()
    {
        _leftHalo.Rotate(Vector3.forward * Time.deltaTime * 50f);
        _rightHalo.Rotate(Vector3.back * Time.deltaTime * 50f);
    }

    IEnumerator showNewFish(List<int> fishList)
    {
        // The first 30 entries are per-fish baseline counts written before the round, so only
        // index 30 onward are fish to show; e.g. a count of 32 shows the fish at indices 30 and
        // 31.
        for (var i = 30; i < fishList.Count; i++)
        {
            AudioManager.Instance.playWhichClip((int) GameData.Sound.claim);
            _fishImg.GetComponent<Image>().sprite = Resources.Load("FishSprite/" + fishList[i], typeof(Sprite)) as Sprite;
            _fishImg.localScale = Vector3.one;
            if (i < fishList.Count - 1)
            {
                // Every fish except the last grows to 2x in 0.5 s and shrinks away in 0.3 s,
                // finishing before the 1 s wait moves on to the next sprite.
                DOTween.Sequence()
                    .Append(_fishImg.DOScale(Vector3.one * 2, .5f).SetEase(Ease.OutBack))
                    .Append(_fishImg.DOScale(Vector3.zero, .3f));
            }
            else
            {
                _fishImg.DOScale(Vector3.one * 2, .5f).OnComplete(() =>
                {
                    _claimBtn.DOScale(Vector3.one, .5f).SetEase(Ease.OutBack);
                });
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    public void onClaimBtnClk()
    {
        AudioManager.Instance.playWhichClip((int) GameData.Sound.btn);
        GameManager.Instance.newFishList.Clear();
        SceneManager.LoadSceneAsync(GameData.SCENE_GAME);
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
