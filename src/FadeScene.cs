/*
 * Fades in from a black screen by drawing a full-screen texture through OnGUI while enabled. Its
 * alpha drops by _fadeSpeed each frame, and the GameObject is deactivated once the alpha goes
 * below zero. Instance returns the last awoken component, or creates one on a new GameObject kept
 * across scene loads. Calling fadeScene reactivates the object and restarts the fade from full
 * opacity.
 */
using UnityEngine;

public class FadeScene : MonoBehaviour
{
    // 单例
    private static FadeScene _instance;
    private static readonly object sync = new object();
    private FadeScene()
    {
    }
    public static FadeScene Instance
    {
        get
        {
            //线程锁locker 
            if (_instance == null)
            {	//加锁
                lock (sync)
                {
                    //双重检查（double check） 
                    if (_instance == null)
                    {
                        //创建实例
                        GameObject singletonObject = new GameObject("FadeScene");
                        _instance = singletonObject.AddComponent<FadeScene>();
                        //保证不会被销毁
                        DontDestroyOnLoad(singletonObject);
                    }
                }
            }
            return _instance;
        }
    }
    //淡入图片
    [Header("放入黑色图片")] [SerializeField] private Texture _fadeTexture;
    private float _alpha;
    [Header("调节淡入速度")] [SerializeField] private float _fadeSpeed = 0.04f;
    private bool _isEnable;
    private void Awake()
    {
        // Awake takes the singleton slot, so a component placed in the scene replaces any lazily
        // created one.
        _instance = this;
        fadeScene();
    }

    public void fadeScene()
    {
        gameObject.SetActive(true);
        _isEnable = true;
        _alpha = 1f;
    }

    private void OnGUI()
    {
        if (!_isEnable)
        {
            return;
        }

        GUI.depth = 0; //图层
        // Because all four channels are scaled by alpha, the texture also darkens as it fades.
        GUI.color = new Color(_alpha, _alpha, _alpha, _alpha); //设置淡入图片的颜色
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _fadeTexture); //绘制淡入的图片
    }

    private void Update()
    {
        if (!_isEnable)
        {
            return;
        }

        // The step is per frame, so the duration depends on frame rate: at 0.04 a frame the fade
        // lasts about 25 frames.
        _alpha -= _fadeSpeed;

        if (_alpha < 0.0f)
        {
            _isEnable = false;
            _disableSelf();
        }
    }

    // 在启用图片淡入的时候会从blank scene进行loading
    // 故等待图片淡出后就将blank scene disable 掉
    private void _disableSelf()
    {
        gameObject.SetActive(false);
    }
}
