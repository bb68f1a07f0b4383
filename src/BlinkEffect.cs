/*
 * Sets the prompt text for the chosen language and makes it pulse forever, fading from full
 * opacity to its authored alpha and back, one second each way.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Anim/Blink")]
public class BlinkEffect : MonoBehaviour
{
    //闪烁的文字
    private void Start()
    {
        GetComponent<Text>().text = GameData.ShowEnglishVersion ? "TAP TO FISH" : "点击来钓鱼";
        GetComponent<Text>().DOFade(1, 1).From().SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }
}
