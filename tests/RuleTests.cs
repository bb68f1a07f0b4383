/*
 * Checks the game rules one at a time, mostly by calling GameData, AudioManager, PoolManager and
 * the panel controllers straight after Game.Start rather than through clicks. Prefs strings set
 * levels, coins and logout times, and short waits run frames only where a component's setup or a
 * tween must finish first. Console capture through Game.Output checks warnings and errors that
 * would otherwise be silent.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void PricesFollowTheirFormulasAtTheBoughtLevels()
    {
        // DEEP 30 costs 410, NET 7 costs 117 and OFF 110 costs 400; with the purchase rows in
        // JobTests (DEEP 21 → 122, NET 6 → 101, OFF 103 → 169) they pin the price formulas.
        Game.Start("DEEP=30\nNET=7\nOFF=110");
        Assert.Equal(410, GameData.CurrentDeepNeedCoin());
        Assert.Equal(117, GameData.CurrentNetNeedCoin());
        Assert.Equal(400, GameData.CurrentOffNeedCoin());
    }

    [Theory]
    [InlineData("DeepBtn", "DEEP=300", "DeepPrice: MAX")]
    [InlineData("NetBtn", "NET=50", "NetPrice: MAX")]
    [InlineData("OffBtn", "OFF=1000", "OffPrice: MAX")]
    public void AMaxedUpgradeShowsMaxAndChargesNothing(string button, string level, string price)
    {
        // At these levels the upgrade is capped: the price shows MAX, a click charges nothing, and
        // the button is grey even with 5,000,000 coins.
        var view = Game.Start("COIN=5000000\n" + level);
        Assert.Contains(price, view);
        Game.Run("click " + button);
        Assert.Equal(5000000, GameData.GetCoin());
        Assert.Equal(new Color(0.78f, 0.78f, 0.78f), Game.Get<Image>("Canvas/MainPanel/" + button).color);
    }

    [Fact]
    public void CoinsAreCappedAtMaxCoin()
    {
        // A saved balance over the cap reads as 10,000,000 with the MAX label; subtracting 5 gives
        // MAX_COIN - 5, so the stored value itself was capped.
        var view = Game.Start("COIN=10000005");
        Assert.Contains("MainPanel/MoneyLab: $10,000,000", view);
        Assert.Contains("MainPanel/MaxLab: MAX", view);
        GameData.AddCoin(-5);
        Assert.Equal(GameData.MAX_COIN - 5, GameData.GetCoin());
    }

    [Fact]
    public void OfflineMinutesAreCappedAtADayAndZeroWithNoSavedTime()
    {
        Game.Start();
        Assert.Equal(0, GameData.GetOffLineDurationByMin());
        // Three days away count as 1440 minutes, one day's 24 × 60.
        PlayerPrefs.SetString(GameData.LOG_OUT_TIME, DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss"));
        Assert.Equal(1440, GameData.GetOffLineDurationByMin());
    }

    [Fact]
    public void AudioChecksTheIndexDropsPlaysWhileMutedAndDoesNotRestart()
    {
        Game.Start();
        var audio = AudioManager.Instance;
        // -1 and 13 both fall outside the clip list; each of the five calls writes the error once
        // to stderr.
        var errors = Game.Output(() =>
        {
            audio.playWhichClip(-1);
            audio.stopWhichClip(13);
            audio.pauseWhichClip(13);
            audio.soundEffectPlay(true, 13);
            audio.pitchController(1, 13);
        }, true);
        Assert.Equal(5, errors.Split('\n').Count(l => l.Contains("找不到这个声音")));
        var intro = Game.Clip((int) Sound.INTRO);
        Game.Run("wait 1");
        // INTRO is already about a second in, and playing it again keeps its time instead of
        // restarting at 0.
        audio.playWhichClip((int) Sound.INTRO);
        Assert.InRange(intro.time, 0.9f, 2);
        // While silenced, play requests are dropped, so nothing sounds.
        audio.setAudioSilence(true);
        audio.playWhichClip((int) Sound.INTRO);
        audio.soundEffectPlay(true, (int) Sound.WIND);
        Assert.False(intro.isPlaying || Game.Clip((int) Sound.WIND).isPlaying);
    }

    [Fact]
    public void ScrollNumberReadsAFormattedBalance()
    {
        Game.Start();
        var text = new GameObject("Lab", typeof(Text)).GetComponent<Text>();
        text.text = "$12,345";
        // The start value is read from "$12,345" with its sign and comma; at 0.1 s the text is
        // unchanged, by 0.6 s it shows 12346 in the same format.
        ScrollNumber.Instance.scrollNumber(text, 12346, true, 0, () => { });
        Game.Run("wait 0.1");
        Assert.Equal("$12,345", text.text);
        Game.Run("wait 0.5");
        Assert.Equal("$12,346", text.text);
    }

    [Theory]
    [InlineData(12, -133, -117)]
    [InlineData(45, -163, -147)]
    public void AFishTakesItsIndexAndDepthFromItsName(int prefab, float low, float high)
    {
        Game.Start();
        // FishCtrl goes on a fresh clone; one short wait runs its setup, which must read 12 or 45
        // from the name and place the fish in that index's band, -133 to -117 for 12 and -163 to
        // -147 for 45.
        var fish = UnityEngine.Object.Instantiate((GameObject) Resources.Load("FishPrefab/" + prefab)).AddComponent<FishCtrl>();
        Game.Run("wait 0.02");
        Assert.Equal(prefab, fish.fishIndex);
        Assert.InRange(fish.transform.position.y, low, high);
    }

    [Theory]
    [InlineData("Item (7)", "7")]
    [InlineData("Item", "1")]
    public void AnItemTakesItsFishFromItsName(string name, string sprite)
    {
        Game.Start();
        Game.Run("click StoreBtn");
        var item = new GameObject(name);
        // The children exist before ItemCtrl is added and the sprite is checked with no frame run,
        // so ItemCtrl must set it as it is added; a name with no number falls back to fish 1.
        item.transform.SetParent(Game.Find("Canvas/StorePanel"), false);
        new GameObject("FishImg", typeof(RectTransform), typeof(Image)).transform.SetParent(item.transform, false);
        new GameObject("NameLab", typeof(Text)).transform.SetParent(item.transform, false);
        item.AddComponent<Image>();
        item.AddComponent<ItemCtrl>();
        Assert.Equal(sprite, item.transform.Find("FishImg").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void FishNamesAreTranslatedOnlyForEnglish()
    {
        Game.Start();
        var store = StorePanelCtrl.Instance;
        GameData.ShowEnglishVersion = true;
        // With English on, a known Chinese name is translated and an unknown one gives NotFound!;
        // with it off, the name comes back as given.
        Assert.Equal("Mackerel", store.getFishName("鲭鱼"));
        Assert.Equal("NotFound!", store.getFishName("鲸"));
        GameData.ShowEnglishVersion = false;
        Assert.Equal("鲸", store.getFishName("鲸"));
    }

    [Fact]
    public void AnUnknownPoolTagWarnsAndGivesNull()
    {
        Game.Start();
        Game.Run("wait 0.5");
        GameObject spawned = null;
        // The warning goes to stderr, which Output captures when error is true.
        var log = Game.Output(() => spawned = PoolManager.Instance.spawnFromPool("Fish", Vector3.zero, Quaternion.identity), true);
        Assert.Null(spawned);
        Assert.Contains("Pool with tag Fish doesn't exist!", log);
    }

    [Theory]
    [InlineData(1920, 1)]
    [InlineData(1440, 2.3f)]
    public void TheBottomIsStretchedOnlyBelowRatio150(int height, float scale)
    {
        // Screen.height is shared by all tests, so finally puts back 1920. The height-to-width
        // ratio is about 1.78 at 1920 and 1.33 at 1440; only the shorter screen stretches the
        // bottom to 2.3.
        Screen.height = height;
        try
        {
            Game.Start();
            Game.Run("wait 0.2");
            Assert.Equal(scale, Game.Find("StaticObjManager/b").localScale.x);
        }
        finally
        {
            Screen.height = 1920;
        }
    }

    [Fact]
    public void WallsTurnFishRound()
    {
        Game.Start();
        Game.Run("click StartBtn", "wait 0.1");
        var fish = UnityEngine.Object.FindObjectOfType<FishCtrl>();
        // Placed 0.45 inside the right bound and moving right, the fish must turn within 0.1 s to
        // -1.5 with flipX false; the mirror case at the left bound gives 1.5 and flipX true.
        fish.transform.position = new Vector3(GameManager.Instance.boundX - 0.45f, -150);
        fish.GetComponent<Rigidbody2D>().velocity = new Vector2(1.5f, 0);
        Game.Run("wait 0.1");
        Assert.Equal(-1.5f, fish.moveSpeed);
        Assert.False(fish.GetComponent<SpriteRenderer>().flipX);
        fish.transform.position = new Vector3(-GameManager.Instance.boundX + 0.45f, -150);
        fish.GetComponent<Rigidbody2D>().velocity = new Vector2(-1.5f, 0);
        Game.Run("wait 0.1");
        Assert.Equal(1.5f, fish.moveSpeed);
        Assert.True(fish.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void TheFadeReplaysWhenAPanelOpens()
    {
        Game.Start();
        Game.Run("wait 1");
        // By one second the boot fade has ended and hidden itself; opening the store replays it,
        // and it hides again within 0.5 s.
        var fade = FadeScene.Instance.gameObject;
        Assert.False(fade.activeSelf);
        Game.Run("click StoreBtn");
        Assert.True(fade.activeSelf);
        Game.Run("wait 0.5");
        Assert.False(fade.activeSelf);
    }
}
