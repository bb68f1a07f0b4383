/*
 * Holds the panel references, picks the display language and shows panels on request. Awake sets
 * GameData.ShowEnglishVersion from the system language before OnEnable opens the main and collect
 * panels, since the panels read that flag when they are enabled. Focus changes record the logout
 * time and bring up the offline-earnings panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIManager : MonoSingleton<UIManager>
{
    private SystemLanguage _currentLanguage;

    public Transform mainPanel;
    public Transform overPanel;
    public Transform storePanel;
    public Transform collectPanel;
    public Transform newFishPanel;
    public Transform offPanel;
    private EventSystem _es;
    private GraphicRaycaster _gr;

    private void Awake()
    {
        _currentLanguage = Application.systemLanguage;
        // Any Chinese variant selects Chinese text; every other language falls back to English.
        if (_currentLanguage == SystemLanguage.Chinese ||
            _currentLanguage == SystemLanguage.ChineseSimplified ||
            _currentLanguage == SystemLanguage.ChineseTraditional)
            GameData.ShowEnglishVersion = false;
        else
            GameData.ShowEnglishVersion = true;

        _es = transform.Find("EventSystem").GetComponent<EventSystem>();
        _gr = GetComponent<GraphicRaycaster>();
    }

    private void OnEnable()
    {
        showMainPanel();
        showCollectPanel();
    }

    //判断是否点击了UI
    public bool isRaycastUI()
    {
        // Hits only graphics on this object's GraphicRaycaster at the current mouse position; any
        // hit counts as clicking UI.
        PointerEventData data = new PointerEventData(_es);
        data.pressPosition = Input.mousePosition;
        data.position = Input.mousePosition;
        List<RaycastResult> resultListUI = new List<RaycastResult>();
        _gr.Raycast(data, resultListUI);

        return resultListUI.Count > 0;
    }

    private void OnApplicationFocus(bool isFocus)
    {
        // Losing focus stores the logout time; regaining it opens the offline panel once at least
        // one minute has passed.
        if (isFocus)
        {
            if (GameData.GetOffLineDurationByMin() >= 1)
            {
                showOffPanel();
            }
        }
        else
        {
            GameData.SetLogOutTime();
        }
    }

    public void showMainPanel()
    {
        mainPanel.gameObject.SetActive(true);
    }

    public void showOverPanel()
    {
        FadeScene.Instance.fadeScene();
        overPanel.gameObject.SetActive(true);
    }

    public void showStorePanel()
    {
        FadeScene.Instance.fadeScene();
        storePanel.gameObject.SetActive(true);
    }

    public void showCollectPanel()
    {
        collectPanel.gameObject.SetActive(true);
    }

    public void showNewFishPanel()
    {
        FadeScene.Instance.fadeScene();
        newFishPanel.gameObject.SetActive(true);
    }

    public void showOffPanel()
    {
        offPanel.gameObject.SetActive(true);
    }
}
