/*
 * Animates a pooled money label when it is activated, choosing the style by the game state at that
 * moment; showContent sets its text. Both animations end by deactivating the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
    private Text _floatingText;

    private void Awake()
    {
        _floatingText = GetComponent<Text>();
    }

    private void OnEnable()
    {
        // While rising, the label pops from scale 0 to 1.5 with a fade-in and a 20° tilt over 0.3
        // s. It then settles to scale 1, half alpha and 10°.
        if (GameState.currentState == GameState.State.Up || GameState.currentState == GameState.State.SpeedUp)
        {
            _floatingText.rectTransform.localScale = Vector3.zero;
            _floatingText.color = new Color(1, 1, 1, 0);
            _floatingText.rectTransform.rotation = Quaternion.identity;
            DOTween.Sequence()
                .Append(_floatingText.transform.DOScale(Vector3.one * 1.5f, 0.3f)).
                Join(_floatingText.DOFade(1, 0.3f)).
                Join(_floatingText.transform.DOLocalRotate(new Vector3(0, 0, 20), 0.3f)).
                Append(_floatingText.transform.DOScale(Vector3.one, 0.2f)).
                Join(_floatingText.DOFade(0.5f, 0.3f)).
                Join(_floatingText.transform.DOLocalRotate(new Vector3(0, 0, 10), 0.1f)).
                AppendCallback(() =>
                {
                    gameObject.SetActive(false);
                });
        }
        if (GameState.currentState == GameState.State.Over)
        {
            // At game over, the label starts at scale 2 and shrinks to 1.5 in 0.1 s. It then fades
            // out while sliding down to anchored y -100.
            _floatingText.rectTransform.localScale = Vector3.one * 2;
            _floatingText.color = new Color(1, 1, 1, 1);
            _floatingText.transform.DOLocalRotate(new Vector3(0, 0, 0), 0);
            DOTween.Sequence().Append(_floatingText.rectTransform.DOScale(Vector3.one * 1.5f, 0.1f)).
                Append(_floatingText.DOFade(0, 0.2f)).
                Join(_floatingText.rectTransform.DOAnchorPosY(-100, 0.2f)).
                AppendCallback(() =>
                {
                    gameObject.SetActive(false);
                });
        }
    }

    private void Update()
    {
        if (GameState.currentState == GameState.State.Up || GameState.currentState == GameState.State.SpeedUp)
        {
            // Labels slide down 500 units per second only while the state is Up or SpeedUp.
            transform.position -= new Vector3(0f, 1, 0)*Time.deltaTime*500;
        }
    }

    public void showContent(int num)
    {
        // N0 groups digits with the current culture's separator and shows no decimals: 12000
        // becomes $12,000 under an English culture.
        _floatingText.text = "$"+string.Format("{0:N0}", num);
    }
}
