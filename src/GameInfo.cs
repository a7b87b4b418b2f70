/// <summary>
/// Collects game-wide constants and stored values, each a static ValueWraper created from a key
/// string and a default, for example coins starting at 0, map level at 1 and sound on. The first
/// group takes its keys from private constants, while the other wrappers pass their key strings
/// inline. The endless group keeps counters for waves, dead enemies and bosses, ad shows and coin
/// or ad uses, plus flags for spinning, the background choice and ad removal. Two wrappers given
/// the same key string would share that key.
/// </summary>
public class GameInfo
{
    public const float TIME_DIALOG = 1.8f;

    public const int COIN_PLUS = 15;

    #region KEY
    private const string COIN_KEY = "COIN_KEY";
    private const string SOUND_KEY = "SOUND_KEY";
    private const string BG_SOUND_KEY = "BG_SOUND_KEY";
    private const string MAP_LEVEL_KEY = "MAP_LEVEL_KEY";
    #endregion

    #region GAME VALUE
    public static ValueWraper<int> COIN = new ValueWraper<int>(GameInfo.COIN_KEY, 0);
    public static ValueWraper<int> MapLevel = new ValueWraper<int>(MAP_LEVEL_KEY, 1);
    public static ValueWraper<bool> SoundOn = new ValueWraper<bool>(SOUND_KEY, true);
    public static ValueWraper<bool> MusicBgOn = new ValueWraper<bool>(BG_SOUND_KEY, true);

    public static ValueWraper<bool> IsNew = new ValueWraper<bool>("IsNew", true);
    #endregion

    #region ENDLESS
    public static ValueWraper<int> EndlessWave = new ValueWraper<int>("EndlessWave", 0);
    public static ValueWraper<int> EndlessEnemyDeadNumber = new ValueWraper<int>("EndlessEnemyDeadNumber", 0);
    public static ValueWraper<int> EndlessBossDeadNumber = new ValueWraper<int>("EndlessBossDeadNumber", 0);
    public static ValueWraper<bool> CanSpin = new ValueWraper<bool>("CanSpin", false);
    public static ValueWraper<int> AdsShowCount = new ValueWraper<int>("AdsShowCount", 0);

    public static ValueWraper<bool> UseFirstBackground = new ValueWraper<bool>("UseFirstBackground", false);
    public static ValueWraper<bool> AdsRemoved = new ValueWraper<bool>("AdsRemoved", false);
    public static ValueWraper<int> EndlessUseCoinCount = new ValueWraper<int>("EndlessUseCoinCount", 0);
    public static ValueWraper<int> EndlessUseAdsCount = new ValueWraper<int>("EndlessUseAdsCount", 0);
    #endregion
}
