/*
 * Places the boat according to the screen's aspect ratio and keeps it bobbing with endless shake
 * tweens until killShake stops every tween on its transform.
 */
using DG.Tweening;
using UnityEngine;

public class BoatCtrl : MonoSingleton<BoatCtrl>
{
    private float _boatPosX;

    private void Start()
    {
        float height = 1f * Screen.height / Screen.width;
        // A 1920x1080 portrait screen gives height 1.78 and x ≈ 1.78; taller screens push the boat
        // left.
        _boatPosX = -0.91f * height + 3.4f;
        transform.position = new Vector2(_boatPosX, transform.position.y);
        _boatShake();
    }

    private void _boatShake()
    {
        transform.DOShakePosition(5, 0.02f, 1, 20).SetLoops(-1);
        transform.DOShakeRotation(5, 0.02f, 1, 20).SetLoops(-1);
    }

    public void killShake()
    {
        transform.DOKill();
    }
}
