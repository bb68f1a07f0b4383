/*
 * Tints the background sprite each frame through three colour bands. The band is picked by the
 * sprite's own y position, and the blend amount comes from the main camera's depth.
 */
using UnityEngine;

public class BGFollowCtrl : MonoBehaviour
{
    private SpriteRenderer _bgRender;
    private Color _startColor;
    private Color _blueColor;
    private Color _darkColor;
    private Color _redColor;
    private float _lerpB;
    private float _lerpD;
    private float _lerpR;

    private void Awake()
    {
        _bgRender = GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        _startColor = _bgRender.color;
        _blueColor = new Color(0, 0.27f, 0.78f);
        _darkColor = new Color(0.2f, 0.21f, 0.51f);
        _redColor = new Color(0.41f, 0, 0);
    }

    private void Update()
    {
        var posY = Camera.main.transform.position.y;
        if (transform.position.y >= -100f)
        {
            // Camera y -59 gives (59 - 20) / 78 = 0.5, halfway from the start colour to blue;
            // Color.Lerp clamps t, so the start colour holds until depth 20.
            _bgRender.color = Color.Lerp(_startColor, _blueColor, (Mathf.Abs(posY) - 20) / 78);
        }
        else if (transform.position.y < -100 && transform.position.y >= -200)
        {
            // Each lower band starts from the colour that the band above ends on.
            _bgRender.color = Color.Lerp(_blueColor, _darkColor, (Mathf.Abs(posY) - 100) / 98);
        }
        else if (transform.position.y < -200)
        {
            _bgRender.color = Color.Lerp(_darkColor, _redColor, (Mathf.Abs(posY) - 200) / 98);
        }
    }
}
