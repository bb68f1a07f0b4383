/*
 * Drives the trophy-room panel: it gives each item under the scroll content an ItemCtrl, one per
 * frame, and offers lookups for a fish's display name and unlock state. The back button returns to
 * the main panel with a fade.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class StorePanelCtrl : MonoSingleton<StorePanelCtrl>
{
    public Sprite lockSprite;
    public Sprite unlockSprite;

    private Transform _content;
    private Text _titleLab;
    
    private void Awake()
    {
        _content = transform.Find("ScrollView/Viewport/Content");
        _titleLab = transform.Find("TitleLab").GetComponent<Text>();
    }

    private void OnEnable()
    {
        _titleLab.text = GameData.ShowEnglishVersion ? "TROPHY ROOM" : "鱼类展示厅";
        Advertisement.Instance.ShowAdmobBar();
    }

    IEnumerator Start()
    {
        for (var i = 0; i < _content.childCount; i++)
        {
            _content.GetChild(i).gameObject.AddComponent<ItemCtrl>();
           yield return null; // 每添加脚本执行一帧
        }
    }

    public string getFishName(string CName)
    {
        // In the Chinese version the given name is returned as is; otherwise the "fish" resource
        // is parsed on every call with no external resolution, and the root child whose element
        // name equals CName yields its EName attribute, or "NotFound!" when none matches.
        if (!GameData.ShowEnglishVersion) return CName;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml((Resources.Load("fish") as TextAsset).text);
        XmlNode root = xmlDoc.DocumentElement;
        XmlNodeList nodeList = root.ChildNodes;
        foreach (var t in nodeList)
        {
            var fish = (XmlElement) t;
            if(fish.Name.CompareTo(CName) == 0)
                return fish.GetAttribute("EName");
        }
        return "NotFound!";
    }

    public void onBackBtnClk()
    {
        AudioManager.Instance.playWhichClip((int) GameData.Sound.btn);
        FadeScene.Instance.fadeScene();
        UIManager.Instance.showMainPanel();
        gameObject.SetActive(false);
    }

    //Item 是否解锁
    public bool getItemLockState(int index)
    {
        // Item 1 counts as unlocked once it is no longer the first game; every other index comes
        // from GameData.IsWhichFishUnlock.
        if (index == 1 && !GameData.IsFirstGame())
            return true;
        return GameData.IsWhichFishUnlock(index);
    }
}
