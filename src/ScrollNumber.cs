/*
 * Animates a Text label counting from its current number to a target, then runs a callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScrollNumber : MonoSingleton<ScrollNumber>
{
    private int _currentNum;//起始

    public void scrollNumber(Text currentText,int finalNum,bool isFormat,float delay,TweenCallback callback)
    {
        // The start value is read from the label itself: with isFormat the leading "$" is dropped
        // and decimal.Parse accepts group separators, so "$1,000" becomes 1000; otherwise the text
        // must be a plain integer.
        _currentNum = isFormat ? (int) decimal.Parse(currentText.text.Remove(0,1)) : int.Parse(currentText.text);

        Sequence s = DOTween.Sequence();
        s.SetAutoKill(true);

        // Over 0.5 s each value is floored and written back, then the delay passes and the
        // callback runs; e.g. "$1,000" to 1500 reaches "$1,500" and calls back after 0.5 s plus
        // delay.
        s.Append(
            DOTween.To(value =>
            {
                float num = Mathf.Floor(value);
                if (isFormat)
                {
                    currentText.text = "$" + string.Format("{0:N0}", num);
                }
                else
                {
                    currentText.text = num + string.Empty;
                }
            }, _currentNum, finalNum, .5f)
        )
        .AppendInterval(delay)
        .AppendCallback(callback);

        _currentNum = finalNum;
    }

}
