/*
 * Plays the game end to end through Game's helpers: each test boots from a prefs string, sends
 * clicks, drags and waits, then checks the text view, PlayerPrefs, component state and console
 * output. Game.Start and Restart reset the static engine and seed Random with 1 before each boot,
 * so timings such as 'wait 2.2' line up from run to run. Several tests chain rounds: DiveAndHook
 * or DiveToOverPanel first, then clicks on the over panel or new fish panel. Culture and console
 * capture are always put back in finally blocks, since the engine and its statics are shared by
 * every test.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of JOBS.md, through the scene that start/ builds.</summary>
public class JobTests
{
    [Theory]
    [InlineData("en-US", "DeepLab: LENGTH", "NetNum: 5 FISH", "StartBtn/Text: TAP TO FISH")]
    [InlineData("zh-CN", "DeepLab: 深度", "NetNum: 5 条鱼", "StartBtn/Text: 点击来钓鱼")]
    public void LaunchShowsTheMainMenuInTheSystemLanguage(string culture, string deepLab, string netNum, string tap)
    {
        // The culture is set before Game.Start so the game reads it at boot, and restored in
        // finally so a failing assertion cannot leak it into the next test.
        var old = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        try
        {
            var view = Game.Start("COIN=1234");
            // 1234 comes from the prefs; the rest are what a save with no upgrades shows: 200M, 5
            // fish, 100$/MIN and a $100 deep price.
            foreach (var text in new[] {"MoneyLab: $1,234", deepLab, "DeepNum: 200M", "DeepPrice: $100", netNum, "OffNum: 100$/MIN", "SoundOnBtn", tap})
            {
                Assert.Contains(text, view);
            }
            // INTRO must already be playing straight after boot, before any frame is run.
            Assert.True(Game.Clip((int) Sound.INTRO).isPlaying);
            var blink = Game.Get<Text>("Canvas/MainPanel/StartBtn/Text");
            float alpha = blink.color.a;
            // 0.3 s of frames must change the start text's alpha, so its blink runs from the first
            // frames.
            Game.Run("wait 0.3");
            Assert.NotEqual(alpha, blink.color.a);
        }
        finally
        {
            CultureInfo.CurrentCulture = old;
        }
    }

    [Theory]
    [InlineData("DeepBtn", "DEEP", 21, "DeepNum: 210M", "DeepPrice: $122")]
    [InlineData("NetBtn", "NET", 6, "NetNum: 6 FISH", "NetPrice: $101")]
    [InlineData("OffBtn", "OFF", 103, "OffNum: 103$/MIN", "OffPrice: $169")]
    public void BuyingAnUpgradeChargesItsPriceAndRaisesItsLevel(string button, string key, int level, string num, string price)
    {
        // 150 coins cover the $100 first price of each upgrade and leave 50.
        Game.Start("COIN=150");
        var image = Game.Get<Image>("Canvas/MainPanel/" + button);
        Assert.Equal(Color.white, image.color);
        // The one-second wait lets the balance text settle on $50 before the view is read.
        var view = Game.Run("click " + button, "wait 1");
        Assert.Equal(50, GameData.GetCoin());
        // One purchase takes DEEP to 21 (210M), NET to 6 and OFF to 103, so the OFF rate climbs by
        // 3 a purchase.
        Assert.Equal(level, PlayerPrefs.GetInt(key));
        Assert.Contains(num, view);
        Assert.Contains(price, view);
        Assert.Contains("MoneyLab: $50", view);
        // With 50 coins left, below each next price ($122, $101, $169), the button is expected to
        // show the grey 0.78 tint.
        Assert.Equal(0.78f, image.color.r);
        // Too few coins now: nothing is bought, and the click clip plays.
        Assert.False(Game.Clip((int) Sound.CLICK).isPlaying);
        Game.Run("click " + button);
        Assert.Equal(50, GameData.GetCoin());
        Assert.Equal(level, PlayerPrefs.GetInt(key));
        Assert.True(Game.Clip((int) Sound.CLICK).isPlaying);
    }

    [Fact]
    public void SoundStaysMutedAcrossARestartUntilUnmuted()
    {
        Game.Start();
        var view = Game.Run("click SoundOnBtn");
        Assert.Contains("SoundOffBtn", view);
        Assert.DoesNotContain("SoundOnBtn", view);
        // Muting stores 1 under AudioManager.SILENCE and stops every source at once.
        Assert.Equal(1, PlayerPrefs.GetInt(AudioManager.SILENCE));
        Assert.DoesNotContain(AudioManager.Instance.audioSourceList, s => s.isPlaying);
        // Restart boots on the same prefs file, so the saved flag must keep INTRO silent and the
        // off button shown.
        view = Game.Restart();
        Assert.Contains("SoundOffBtn", view);
        Assert.False(Game.Clip((int) Sound.INTRO).isPlaying);
        // Unmuting starts INTRO again at once and stores 0.
        view = Game.Run("click SoundOffBtn");
        Assert.Contains("SoundOnBtn", view);
        Assert.True(Game.Clip((int) Sound.INTRO).isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt(AudioManager.SILENCE));
    }

    [Fact]
    public void DivingSpawnsFishAndDropsTheHookToTheBoughtDepth()
    {
        Game.Start("DEEP=30");
        var boat = Game.Find("GameManager/Boat");
        var sky = Game.Get<SpriteRenderer>("GameManager/BGFollow").color;
        Game.Run("click StartBtn", "wait 0.1");
        // 0.1 s after the click at DEEP=30, fish types 1 to 3 are spawned six to nine times each
        // and types 31 to 33 once each.
        var fish = Object.FindObjectsOfType<FishCtrl>().GroupBy(f => f.name).ToDictionary(g => g.Key, g => g.Count());
        Assert.Equal(new[] {"1(Clone)", "2(Clone)", "3(Clone)", "31(Clone)", "32(Clone)", "33(Clone)"}, fish.Keys.OrderBy(k => k));
        Assert.All(new[] {1, 2, 3}, i => Assert.InRange(fish[i + "(Clone)"], 6, 9));
        Assert.All(new[] {31, 32, 33}, i => Assert.Equal(1, fish[i + "(Clone)"]));
        // The boat's idle shake, which TheSceneryIsPlacedByTheScreenAndMoves sees, must stop
        // during the dive, so its local position holds for 2.1 s.
        var still = boat.localPosition;
        Game.Run("wait 2.1");
        Assert.Equal(still, boat.localPosition);
        // 2.2 s after the click the hook has stopped below y -30 and waits there.
        Assert.Equal(GameState.State.Wait, GameState.currentState);
        var hook = Game.Find(Game.HookPath);
        Assert.True(hook.position.y < -30);
        // Camera and water follow 2 units above the hook, to three decimals.
        Assert.Equal(hook.position.y + 2, Camera.main.transform.position.y, 3);
        Assert.Equal(hook.position.y + 2, Game.Find("GameManager/WaterFollow").position.y, 3);
        // The sky tint is expected to change as the hook goes down.
        Assert.NotEqual(sky, Game.Get<SpriteRenderer>("GameManager/BGFollow").color);
        // Point 1 is the line's far end, so the fishing line must end exactly at the hook.
        Assert.Equal(hook.position, hook.GetComponent<LineRenderer>().GetPosition(1));
        // After another 0.8 s at depth the hook starts back up.
        Game.Run("wait 0.8");
        Assert.Equal(GameState.State.Up, GameState.currentState);
    }

    [Fact]
    public void DraggingMovesTheHookByTwiceTheFingersTravelWithinTheScreen()
    {
        Game.Start();
        // 0.5 s into the dive the hook is still falling and can be steered.
        Game.Run("click StartBtn", "wait 0.5");
        var hook = Game.Find(Game.HookPath);
        float x = hook.position.x;
        // The view is 10 units high, so 1080 pixels are 5.625 units wide.
        Game.Run("press 540 960", "drag 440 960");
        // 100 px left is 100 × 5.625 / 1080 ≈ 0.521 units; the hook moves twice that, ≈ 1.042
        // units left.
        Assert.Equal(x - 2 * 100 * 5.625f / 1080, hook.position.x, 3);
        // A drag to the left screen edge would carry the hook past the bound, so it must stop at
        // -boundX.
        Game.Run("drag 0 960");
        Assert.Equal(-GameManager.Instance.boundX, hook.position.x, 3);
    }

    [Theory]
    [InlineData("2", "$200", Sound.GET)]
    [InlineData("32", "$400", Sound.HOLY)]
    public void ACaughtFishPopsItsValueAndIsUnlocked(string fish, string pay, Sound clip)
    {
        Game.Start();
        Game.DiveAndHook(fish);
        // Until runs frames until the hook holds the one fish placed above it.
        var view = Game.Until(() => HookCtrl.Instance.fishList.Count == 1);
        // One fish out of the default net of 5.
        Assert.Contains("CountNum: 1/5", view);
        // The pooled popup text shows the fish's value, $200 for fish 2 and $400 for fish 32, each
        // with its own clip.
        Assert.Contains("Text(Clone): " + pay, view);
        Assert.Equal(1, PlayerPrefs.GetInt("FISH2"));
        Assert.Equal(0, PlayerPrefs.GetInt("FISH32"));
        Assert.True(Game.Clip((int) clip).isPlaying);
        // A caught fish is reparented under the hook so it rises with it.
        Assert.Same(HookCtrl.Instance.transform, HookCtrl.Instance.fishList[0].parent);
    }

    [Fact]
    public void OnlyTheThreeNewestHookedFishStayVisible()
    {
        Game.Start();
        // Four hooked fish: after one more frame the oldest one's renderer is off and the three
        // latest stay on.
        Game.DiveAndHook("1", "1", "1", "1");
        Game.Until(() => HookCtrl.Instance.fishList.Count == 4);
        Game.Run("wait 0.1");
        Assert.Equal(new[] {false, true, true, true}, HookCtrl.Instance.fishList.Select(f => f.GetComponent<SpriteRenderer>().enabled));
    }

    [Fact]
    public void AFullNetSpeedsTheHookToTheSurfaceWithinTwoSeconds()
    {
        Game.Start();
        Game.DiveAndHook("1", "1", "1", "1", "1");
        // Five fish fill the default net, which must switch to SpeedUp while the hook is still
        // below y -10.
        var view = Game.Until(() => GameState.currentState == GameState.State.SpeedUp);
        Assert.Contains("CountNum: 5/5", view);
        Assert.True(Game.Find(Game.HookPath).position.y < -10);
        // Within 2.1 s the hook must reach the surface at y -2.1 and leave SpeedUp.
        Game.Run("wait 2.1");
        Assert.NotEqual(GameState.State.SpeedUp, GameState.currentState);
        Assert.Equal(-2.1f, Game.Find(Game.HookPath).position.y, 3);
    }

    [Theory]
    [InlineData("+0$")]
    [InlineData("+200$", "2")]
    [InlineData("+700$", "1", "33")]
    public void AtTheSurfaceTheOverPanelTotalsTheHookedFish(string total, params string[] fish)
    {
        Game.Start("DEEP=30");
        // Each fish fades in a sequence of its own, not one added to a sequence that has started.
        Assert.DoesNotContain("DOTween", Game.Output(() => Game.DiveToOverPanel(fish), true));
        // The over panel sums the values of the hooked fish: 200 for fish 2 alone, 700 for fish 1
        // and 33 together.
        Assert.Contains("OverPanel/CoinNum: " + total, Program.Show());
        // Every hooked fish has faded to alpha 0 by the time the panel shows.
        Assert.All(HookCtrl.Instance.fishList, f => Assert.Equal(0f, f.GetComponent<SpriteRenderer>().color.a));
    }

    [Fact]
    public void CollectingAFirstCatchScrollsTheBalanceThenOpensTheNewFishPanel()
    {
        Game.Start("COIN=1000");
        Game.DiveToOverPanel("2");
        // A second click during the scroll adds nothing.
        var view = Game.Run("click CollectBtn", "click CollectBtn", "wait 0.6");
        // 1000 saved plus 200 for fish 2; had the second click counted, it would be 1400.
        Assert.Equal(1200, GameData.GetCoin());
        // Past the first 30 entries, newFishList must hold just fish 2.
        Assert.Equal(new[] {2}, GameManager.Instance.newFishList.Skip(30));
        Assert.Contains("OverPanel/MoneyLab: $1,200", view);
        // About a second after collecting, the over panel gives way to the new fish panel, since
        // fish 2 was not yet unlocked.
        view = Game.Run("wait 0.5");
        Assert.Contains("NewFishPanel", view);
        Assert.DoesNotContain("OverPanel", view);
    }

    [Fact]
    public void CollectingWithNoNewFishReloadsTheScene()
    {
        // FISH2=1 marks fish 2 as already unlocked, so collecting has no new fish to show.
        Game.Start("FISH2=1");
        Game.DiveToOverPanel("2");
        var round = GameManager.Instance;
        var view = Game.Run("click CollectBtn", "wait 0.6");
        Assert.Equal(200, GameData.GetCoin());
        // The reload destroys this round's GameManager, so the reference kept from before must
        // compare equal to null.
        Assert.True(round == null);
        // The fresh main menu shows the 200 just collected.
        Assert.Contains("MainPanel/MoneyLab: $200", view);
    }

    [Fact]
    public void TripleTriplesTheSumOnceThroughARewardedVideo()
    {
        Game.Start();
        Game.DiveToOverPanel("2");
        // The rewarded video is logged as analytics event 1002, triples 200 to 600 and removes its
        // button, so the bonus can be had once.
        var log = Game.Output(() => Game.Run("click DoubleBtn"));
        Assert.Contains("analytics: event 1002", log);
        var view = Program.Show();
        Assert.Contains("CoinNum: +600$", view);
        Assert.DoesNotContain("DoubleBtn", view);
        // Collecting then pays the tripled 600.
        Game.Run("click CollectBtn");
        Assert.Equal(600, GameData.GetCoin());
    }

    [Fact]
    public void TheNewFishPanelShowsEachNewFishThenGrowsTheClaimButton()
    {
        Game.Start();
        Game.DiveToOverPanel("1", "2");
        // Fish 1 and 2 are both new: 1.1 s after collecting the panel shows fish 1, and a second
        // later fish 2.
        Game.Run("click CollectBtn", "wait 1.1");
        var panel = Game.Find("Canvas/NewFishPanel");
        var image = panel.Find("FishImg").GetComponent<Image>();
        var halo = panel.Find("Halo/LeftHalo").localRotation;
        Assert.Equal("1", image.sprite.name);
        Game.Run("wait 1");
        Assert.Equal("2", image.sprite.name);
        // The claim button stays at scale zero until the last fish is shown, then grows to full
        // size within a second while the halo turns.
        Assert.Equal(Vector3.zero, panel.Find("ClaimBtn").localScale);
        Game.Run("wait 1");
        Assert.Equal(Vector3.one, panel.Find("ClaimBtn").localScale);
        Assert.NotEqual(halo, panel.Find("Halo/LeftHalo").localRotation);
        var view = Game.Run("click ClaimBtn");
        // Claiming returns to the main menu with $300: 200 for fish 2, so 100 for fish 1.
        Assert.Contains("MainPanel/MoneyLab: $300", view);
    }

    [Fact]
    public void TheTrophyRoomShowsUnlockedFishInColourWithTheirNames()
    {
        Game.Start("IS_FIRST_GAME=0\nFISH3=1");
        var view = Game.Run("click StoreBtn", "wait 1");
        const string items = "Canvas/StorePanel/ScrollView/Viewport/Content/";
        Assert.Contains("StorePanel/TitleLab: TROPHY ROOM", view);
        Assert.Contains("Item (1)/NameLab: Sardine", view);
        Assert.Contains("Item (3)/NameLab: Mackerel", view);
        // Locked fish 2 has no name label in the view and a black image; unlocked fish 3 is white.
        Assert.DoesNotContain("Item (2)/NameLab", view);
        Assert.Equal(Color.black, Game.Get<Image>(items + "Item (2)/FishImg").color);
        Assert.Equal(Color.white, Game.Get<Image>(items + "Item (3)/FishImg").color);
        var swimmer = Game.Get<RectTransform>(items + "Item (3)/FishImg");
        // 3000 frames give fish 3's image time to swim to both ends of its path, about ±70 from
        // the centre, while locked fish 2 stays at x 0.
        var xs = Enumerable.Range(0, 3000).Select(_ =>
        {
            Engine.RunFrame();
            return swimmer.anchoredPosition.x;
        }).ToList();
        Assert.InRange(xs.Min(), -71, -69);
        Assert.InRange(xs.Max(), 69, 71);
        Assert.Equal(0, Game.Get<RectTransform>(items + "Item (2)/FishImg").anchoredPosition.x);
        view = Game.Run("click BackBtn");
        Assert.DoesNotContain("StorePanel", view);
        Assert.Contains("MainPanel", view);
    }

    [Fact]
    public void OfflineEarningsPayTheMinutesAwayTimesTheRate()
    {
        // The logout time, written in the format the prefs expect, is 10 minutes back; at OFF=103
        // that earns 10 × 103 = 1030.
        var view = Game.Start("OFF=103\nLOG_OUT_TIME=" + DateTime.Now.AddMinutes(-10).ToString("yyyy-MM-dd HH:mm:ss"));
        Assert.Contains("OffPanel/CoinNum: +1,030$", view);
        // Double turns 1030 into 2060 before collecting.
        view = Game.Run("click DoubleBtn", "click OffPanel/CollectBtn", "wait 0.6");
        Assert.Equal(2060, GameData.GetCoin());
        Assert.Contains("MainPanel/MoneyLab: $2,060", view);
        Assert.DoesNotContain("OffPanel", view);
        Game.Run("focus off");
        Assert.Equal(0, GameData.GetOffLineDurationByMin());
    }

    [Fact]
    public void AdsFollowThePanelsAndTheInterstitialComesAtMostOnceAMinute()
    {
        // The banner shows at boot.
        Assert.Contains("ads: banner shown", Game.Output(() => Game.Start()));
        // A round with no fish hides the banner for the dive, shows it again at the over panel and
        // logs analytics event 1001 and an interstitial.
        var log = Game.Output(() => Game.DiveToOverPanel());
        foreach (var line in new[] {"ads: banner hidden", "analytics: event 1001", "ads: banner shown", "ads: interstitial shown"})
        {
            Assert.Contains(line, log);
        }
        log = Game.Output(() =>
        {
            // A round started right after collecting is within a minute of the last interstitial,
            // so this one is skipped.
            Game.Run("click CollectBtn", "wait 0.6");
            Game.DiveToOverPanel();
        });
        Assert.Contains("ads: interstitial skipped", log);
        log = Game.Output(() =>
        {
            // 60 s of game time first lets the next over panel show one again.
            Game.Run("wait 60", "click CollectBtn", "wait 0.6");
            Game.DiveToOverPanel();
        });
        Assert.Contains("ads: interstitial shown", log);
    }

    [Fact]
    public void AudioCallsWorkByClipIndex()
    {
        Game.Start();
        var audio = AudioManager.Instance;
        var clip = Game.Clip((int) Sound.WIND);
        audio.playWhichClip((int) Sound.WIND);
        Assert.True(clip.isPlaying);
        audio.pauseWhichClip((int) Sound.WIND);
        Assert.False(clip.isPlaying);
        // A looped effect; pitchController(0.5) is expected to give pitch 1.3, and
        // soundEffectPlay(false) to stop it, drop the loop and set the pitch back to 0.8.
        audio.soundEffectPlay(true, (int) Sound.WIND);
        Assert.True(clip.isPlaying && clip.loop);
        audio.pitchController(0.5f, (int) Sound.WIND);
        Assert.Equal(1.3f, clip.pitch, 3);
        audio.soundEffectPlay(false, (int) Sound.WIND);
        Assert.False(clip.isPlaying || clip.loop);
        Assert.Equal(0.8f, clip.pitch);
        audio.playWhichClip((int) Sound.WIND);
        audio.stopWhichClip((int) Sound.WIND);
        Assert.False(clip.isPlaying);
    }

    [Fact]
    public void TheSceneryIsPlacedByTheScreenAndMoves()
    {
        Game.Start();
        Game.Run("wait 0.2");
        float bound = GameManager.Instance.boundX;
        var boat = Game.Find("GameManager/Boat");
        // On the 1080 × 1920 screen the boat sits at -0.91 × 1920 / 1080 + 3.4 ≈ 1.78.
        Assert.Equal(-0.91f * 1920 / 1080 + 3.4f, boat.position.x, 1);
        var shake = boat.localPosition;
        // l and r mark ±boundX, b the centre at scale 1 on this tall screen, o somewhere between;
        // the walls stand 0.5 beyond each bound.
        Assert.Equal(-bound, Game.Find("StaticObjManager/l").position.x);
        Assert.Equal(bound, Game.Find("StaticObjManager/r").position.x);
        Assert.Equal(0, Game.Find("StaticObjManager/b").position.x);
        Assert.Equal(Vector3.one, Game.Find("StaticObjManager/b").localScale);
        Assert.InRange(Game.Find("StaticObjManager/o").position.x, -bound, bound);
        Assert.Equal(-bound - 0.5f, Game.Find("LeftWall").position.x);
        Assert.Equal(bound + 0.5f, Game.Find("RightWall").position.x);
        var cloud = Game.Find("Cloud1");
        float cloudX = cloud.position.x;
        var swing = Game.Find("CreateRuntime").position;
        Game.Run("wait 1");
        Assert.NotEqual(shake, boat.localPosition);
        // In one second a cloud drifts right by about 0.09 to 0.21.
        Assert.InRange(cloud.position.x - cloudX, 0.09f, 0.21f);
        // CreateRuntime swings, staying between x 0 and 1.
        Assert.NotEqual(swing.x, Game.Find("CreateRuntime").position.x);
        Assert.InRange(Game.Find("CreateRuntime").position.x, 0, 1);
        // Past the right bound, a cloud wraps round to the left.
        cloud.position = new Vector3(bound + 1, 4);
        // From bound + 1 the cloud wraps to -bound - 0.5 and drifts at most 0.02 in 0.1 s.
        Game.Run("wait 0.1");
        Assert.InRange(cloud.position.x, -bound - 0.5f, -bound - 0.48f);
    }

    [Fact]
    public void IsRaycastUiTellsWhetherThePointerIsOverAnActiveGraphic()
    {
        Game.Start();
        // On the 1080 × 1920 screen, centred on (540, 960), this point is 320 left of and 650
        // below the centre, where DeepBtn is expected to be.
        var deepBtn = new Vector3(540 - 320, 960 - 650);
        Input.mousePosition = deepBtn;
        Assert.True(UIManager.Instance.isRaycastUI());
        // y 1400 must hit no active graphic.
        Input.mousePosition = new Vector3(540, 1400);
        Assert.False(UIManager.Instance.isRaycastUI());
        // The start click hides the main panel, and the raycaster skips inactive objects, so the
        // same point no longer hits.
        Game.Run("click StartBtn");
        Input.mousePosition = deepBtn;
        Assert.False(UIManager.Instance.isRaycastUI());
    }

    [Fact]
    public void TestButtonsAddTenMillionCoinsAndStopTheSpeedUpClip()
    {
        // TestBtn is not in the view at boot, so its handler is called directly; it adds
        // 10,000,000, which the cap test shows is the MAX_COIN ceiling.
        Assert.DoesNotContain("TestBtn", Game.Start());
        Game.Get<TestBtnCtrl>("Canvas/MainPanel/TestBtn").onTestBtnClk();
        Assert.Equal(10000000, GameData.GetCoin());
        AudioManager.Instance.playWhichClip((int) Sound.SPEEDUP);
        // MainPanelCtrl's own test handler stops the SPEEDUP clip.
        Game.Get<MainPanelCtrl>("Canvas/MainPanel").onTestBtnClk();
        Assert.False(Game.Clip((int) Sound.SPEEDUP).isPlaying);
    }

    [Fact]
    public void ThePoolFillsOneAFrameAndHandsItsObjectsOutInTurn()
    {
        Game.Start();
        var pool = PoolManager.Instance;
        // The pool fills one object a frame after boot, so the Text pool is missing at 0.15 s and
        // present by 0.2 s.
        Game.Run("wait 0.15");
        Assert.False(pool.poolDictionary.ContainsKey("Text"));
        Game.Run("wait 0.05");
        // Eleven spawns from a Text pool of ten give ten distinct objects, and the eleventh reuses
        // the first.
        var handedOut = Enumerable.Range(0, 11).Select(_ => pool.spawnFromPool("Text", Vector3.zero, Quaternion.identity)).ToList();
        Assert.Equal(10, handedOut.Distinct().Count());
        Assert.Same(handedOut[0], handedOut[10]);
    }
}
