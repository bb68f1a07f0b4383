// The host's part: the scene SCENE_GAME built in code, as the engine would load it from the scene file.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class SceneGame
{
    private static GameObject _floatingText;

    /// <summary>The blank placeholder prefabs and sprites that src/ loads, registered once.</summary>
    public static void RegisterAssets()
    {
        for (int i = 1; i <= 60; i++)
        {
            var fish = new GameObject(i.ToString());
            Resources.Register("FishPrefab/" + i, fish);
            fish.AddComponent<SpriteRenderer>();
        }
        for (int i = 1; i <= 30; i++)
        {
            Resources.Register("FishSprite/" + i, new Sprite {name = i.ToString()});
        }
        _floatingText = new GameObject("Text", typeof(RectTransform));
        Resources.Register("FloatingText", _floatingText);
        _floatingText.AddComponent<Text>();
        _floatingText.AddComponent<FloatingText>();
    }

    public static void Build()
    {
        var cam = Obj("Main Camera", null, 0, 0, typeof(Camera), typeof(CameraCtrl));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);

        var gm = Obj("GameManager", null, 0, 0, typeof(GameManager));
        SetField(gm.GetComponent<GameManager>(), "_dropCurve", Rise());
        SetField(gm.GetComponent<GameManager>(), "_speedUpCurve", Rise());
        // The boat stands where BoatCtrl puts it on a 1080x1920 screen.
        var boat = Obj("Boat", gm, 1.78f, 0, typeof(SpriteRenderer), typeof(BoatCtrl));
        var player = Obj("Player", boat, 0, 0);
        Obj("Hook", player, 0.6f, -2.1f, typeof(SpriteRenderer), typeof(HookCtrl), typeof(LineCtrl), typeof(Rigidbody2D), typeof(BoxCollider2D));
        Obj("StartPoint", Obj("Rod", player, 0, 0, typeof(RodCtrl)), 0.6f, 0.4f);
        Obj("BGFollow", gm, 0, -15, typeof(SpriteRenderer), typeof(BGFollowCtrl)).GetComponent<SpriteRenderer>().color = new Color(0.53f, 0.81f, 0.92f);
        Obj("WaterFollow", gm, 0, -15, typeof(SpriteRenderer), typeof(WaterFollowCtrl));

        Obj("FishManager", null, 0, 0, typeof(FishManager));
        Obj("PoolManager", null, 0, 0, typeof(PoolManager)).GetComponent<PoolManager>().pools =
            new List<PoolManager.Pool> {new PoolManager.Pool {tag = "Text", prefab = _floatingText, size = 10}};
        Obj("ScrollNumber", null, 0, 0, typeof(ScrollNumber));
        // One AudioSource child a clip, at the index that Sound and GameData.Sound give it; 8 is the coin count.
        var audio = Obj("AudioManager", null, 0, 0, typeof(AudioManager));
        for (int i = 0; i <= (int) GameData.Sound.claim; i++)
        {
            Obj(Enum.GetName(typeof(Sound), i) ?? Enum.GetName(typeof(GameData.Sound), i) ?? "COUNT", audio, 0, 0, typeof(AudioSource));
        }

        foreach (var side in new[] {"LeftWall", "RightWall"})
        {
            var wall = Obj(side, null, 0, -150, typeof(BoxCollider2D), typeof(WallCtrl));
            wall.tag = side;
            wall.GetComponent<BoxCollider2D>().size = new Vector2(1, 400);
        }
        Obj("Cloud1", null, -1, 4, typeof(SpriteRenderer), typeof(CloudCtrl));
        Obj("Cloud2", null, 2, 5, typeof(SpriteRenderer), typeof(CloudCtrl));
        // Each decor piece is placed by the letter of its name: l, r, b (the bottom) and o.
        var decor = Obj("StaticObjManager", null, 0, 0, typeof(StaticObjManager));
        Obj("l", decor, 0, -40, typeof(SpriteRenderer));
        Obj("r", decor, 0, -90, typeof(SpriteRenderer));
        Obj("b", decor, 0, -310, typeof(SpriteRenderer));
        Obj("o", decor, 0, -150, typeof(SpriteRenderer));
        Obj("CreateRuntime", null, 0, -10, typeof(CreateRuntime));
        SetField(Obj("FadeScene", null, 0, 0, typeof(FadeScene)).GetComponent<FadeScene>(), "_fadeTexture", new Texture());

        BuildCanvas();
    }

    private static void BuildCanvas()
    {
        var canvas = Ui("Canvas", null, 540, 960, 1080, 1920, typeof(UIManager), typeof(GraphicRaycaster));
        var ui = canvas.GetComponent<UIManager>();
        Ui("EventSystem", canvas, 0, 0, 0, 0, typeof(EventSystem));

        var main = Ui("MainPanel", canvas, 0, 0, 1080, 1920, typeof(MainPanelCtrl));
        var mp = main.GetComponent<MainPanelCtrl>();
        Label(main, "MoneyLab", 0, 850);
        Label(main, "MaxLab", 0, 780);
        var upgrades = new (string name, Action click)[] {("Deep", mp.onDeepBtnClk), ("Net", mp.onNetBtnClk), ("Off", mp.onOffBtnClk)};
        for (int i = 0; i < upgrades.Length; i++)
        {
            var btn = Btn(main, upgrades[i].name + "Btn", -320 + 320 * i, -650, 300, 300, upgrades[i].click);
            Label(btn, upgrades[i].name + "Lab", 0, 100);
            Label(btn, upgrades[i].name + "Num", 0, 0);
            Label(btn, upgrades[i].name + "Price", 0, -100);
        }
        Btn(main, "SoundOnBtn", 450, 850, 120, 120, mp.onSoundOnBtnClk);
        Btn(main, "SoundOffBtn", 450, 850, 120, 120, mp.onSoundOffBtnClk);
        var start = Btn(main, "StartBtn", 0, -250, 700, 250, mp.onStartBtnClk);
        // Blinks from alpha 1 down to this one.
        Label(start, "Text", 0, 0, typeof(BlinkEffect)).GetComponent<Text>().color = new Color(1, 1, 1, 0.2f);
        Btn(main, "StoreBtn", -450, 850, 120, 120, mp.onStorePanelBtnClk);
        var test = Btn(main, "TestBtn", 450, 700, 120, 120, mp.onTestBtnClk);
        test.GetComponent<Button>().onClick.AddListener(test.AddComponent<TestBtnCtrl>().onTestBtnClk);

        var over = Ui("OverPanel", canvas, 0, 0, 1080, 1920, typeof(OverPanelCtrl));
        var op = over.GetComponent<OverPanelCtrl>();
        Label(over, "MoneyLab", 0, 850);
        Label(over, "MaxLab", 0, 780);
        Label(over, "CoinLab", 0, 300);
        Label(over, "CoinNum", 0, 150);
        Label(Btn(over, "CollectBtn", 0, -300, 400, 150, op.onCollectBtnClk), "Text", 0, 0);
        Label(Btn(over, "DoubleBtn", 0, -500, 400, 150, op.onDubleBtnClk), "Text", 0, 0);

        var store = Ui("StorePanel", canvas, 0, 0, 1080, 1920, typeof(StorePanelCtrl));
        var sp = store.GetComponent<StorePanelCtrl>();
        sp.lockSprite = new Sprite {name = "lock"};
        sp.unlockSprite = new Sprite {name = "unlock"};
        Label(store, "TitleLab", 0, 850);
        var content = Ui("Content", Ui("Viewport", Ui("ScrollView", store, 0, 0, 1080, 1500), 0, 0, 1080, 1500), 0, 0, 1080, 1500);
        // Each NameLab holds the Chinese name, the element name of that fish in fish.xml.
        var fishXml = new XmlDocument();
        fishXml.LoadXml(((TextAsset) Resources.Load("fish")).text);
        for (int i = 1; i <= 30; i++)
        {
            var item = Ui("Item (" + i + ")", content, -360 + 360 * ((i - 1) % 3), 600 - 330 * ((i - 1) / 3), 300, 300, typeof(Image));
            Ui("FishImg", item, 0, 0, 200, 100, typeof(Image));
            Label(item, "NameLab", 0, -120).GetComponent<Text>().text = fishXml.DocumentElement.ChildNodes[i - 1].Name;
        }
        Btn(store, "BackBtn", -450, -850, 150, 120, sp.onBackBtnClk);

        var collect = Ui("CollectPanel", canvas, 0, 0, 1080, 1920, typeof(CollectPanelCtrl));
        Label(Ui("CountImg", collect, 0, 750, 300, 100, typeof(Image)), "CountNum", 0, 0);

        var newFish = Ui("NewFishPanel", canvas, 0, 0, 1080, 1920, typeof(NewFishPanelCtrl));
        var halo = Ui("Halo", newFish, 0, 200, 600, 600);
        Ui("LeftHalo", halo, 0, 0, 600, 600, typeof(Image));
        Ui("RightHalo", halo, 0, 0, 600, 600, typeof(Image));
        Ui("FishImg", newFish, 0, 200, 300, 150, typeof(Image));
        Label(Ui("CongImg", newFish, 0, 700, 600, 150, typeof(Image)), "Text", 0, 0);
        Label(Btn(newFish, "ClaimBtn", 0, -500, 400, 150, newFish.GetComponent<NewFishPanelCtrl>().onClaimBtnClk), "Text", 0, 0);

        var off = Ui("OffPanel", canvas, 0, 0, 1080, 1920, typeof(OffPanelCtrl));
        var offCtrl = off.GetComponent<OffPanelCtrl>();
        Label(off, "OffLab", 0, 300);
        Label(off, "CoinNum", 0, 150);
        Label(Btn(off, "CollectBtn", 0, -300, 400, 150, offCtrl.onCollectBtnClk), "Text", 0, 0);
        Label(Btn(off, "DoubleBtn", 0, -500, 400, 150, offCtrl.onDubleBtnClk), "Text", 0, 0);

        ui.mainPanel = main.transform;
        ui.overPanel = over.transform;
        ui.storePanel = store.transform;
        ui.collectPanel = collect.transform;
        ui.newFishPanel = newFish.transform;
        ui.offPanel = off.transform;
        foreach (var panel in new[] {over, store, newFish, off}) panel.SetActive(false);
    }

    // Rises from 0 to 1 over [0, 1], easing in and out.
    private static AnimationCurve Rise() => new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    private static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    private static GameObject Obj(string name, GameObject parent, float x, float y, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    // A UI object: its rect is its position ± w/2, h/2, in screen pixels.
    private static GameObject Ui(string name, GameObject parent, float x, float y, float w, float h, params Type[] components)
    {
        var types = new List<Type>(components) {typeof(RectTransform)};
        var go = Obj(name, parent, x, y, types.ToArray());
        ((RectTransform) go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    private static GameObject Label(GameObject parent, string name, float x, float y, params Type[] components)
    {
        var types = new List<Type>(components);
        types.Insert(0, typeof(Text));
        return Ui(name, parent, x, y, 280, 80, types.ToArray());
    }

    private static GameObject Btn(GameObject parent, string name, float x, float y, float w, float h, Action click)
    {
        var go = Ui(name, parent, x, y, w, h, typeof(Image), typeof(Button));
        go.GetComponent<Button>().onClick.AddListener(click);
        return go;
    }
}
