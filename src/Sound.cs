/// <summary>
/// Each value is the child index of the AudioManager's AudioSource that plays the clip. Index 8 is
/// the coin-count clip that CollectPanelCtrl plays by number, so no name here takes it.
/// </summary>
public enum Sound
{
    INTRO,
    DROPING,
    PULLING,
    WIND,
    SPEEDUP,
    SPLASH,
    GET,
    HOLY,
    CLICK = 9,
    PUTCOIN
}
