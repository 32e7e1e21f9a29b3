/// <summary>
/// The game's constants, and the server address that the start sets.
/// </summary>
public class ConstentRes {
    public delegate void MyCallBack();

    // Where the settings file and the content are served; the start sets it.
    public static string SERVER_URL = "";
    public const string STORE_URL = "https://store.example/app";
    public const string SHARE_URL = "https://share.example/app";
    public const string KEY_HEYZAP = "HEYZAP_PUBLISHER_ID";

    public static bool CHEAT_LEVEL = false;

    // Screen states
    public const int UI_STATUS_TITLE = 0;
    public const int UI_STATUS_GAME = 1;
    public const int UI_STATUS_GAMEOVER = 2;
    public const int UI_STATUS_OPTION = 3;

    public const int UI_BG_OPEN = 0;
    public const int UI_BG_CLOSE = 1;

    // Sounds (resource paths)
    public const string BGM_TITLE = "Sound/bgm_title";
    public const string BGM_1 = "Sound/bgm_1";
    public const string BGM_2 = "Sound/bgm_2";
    public const string BGM_3 = "Sound/bgm_3";
    public const string BGM_GameOver = "Sound/bgm_gameover";
    public const string SFX_BTN = "Sound/sfx_btn";
    public const string SFX_CD = "Sound/sfx_countdown";
    public const string SFX_CDE = "Sound/sfx_countdown_end";
    public const string SFX_CLOUD = "Sound/sfx_cloud";
    public const string SFX_GO = "Sound/sfx_go";
    public const string SFX_HIT = "Sound/sfx_hit";
    public const string SFX_JUMP = "Sound/sfx_jump";
    public const string SFX_LOOT = "Sound/sfx_loot";
    public const string SFX_SKILLUP = "Sound/sfx_skillup";
    public const string SFX_WARN = "Sound/sfx_warn";
    public const string SFX_TITLEBTN = "Sound/sfx_titlebtn";

    // Upgrades: one price a level, so each table is as long as its cap
    public const int LEVEL_BOOST_CAP = 5;
    public const int LEVEL_COIN_CAP = 5;
    public const int LEVEL_DROP_CAP = 5;
    public const int LEVEL_TIME_CAP = 5;
    public static readonly int[] COST_BOOST = { 10, 30, 60, 100, 150 };
    public static readonly int[] COST_COIN = { 10, 30, 60, 100, 150 };
    public static readonly int[] COST_DROP = { 10, 30, 60, 100, 150 };
    public static readonly int[] COST_TIME = { 10, 30, 60, 100, 150 };
    // All four slots (1 to 4) of the upgrade popup
    public const int SKILL_ALL = -1;
    // Levels of head start per boost level
    public const int BOOST_LEVEL_EACH = 10;
    // Chance of a coin drop on a step, in percent
    public const int COIN_DROP_BASE = 20;
    public const int COIN_DROP_EACH = 5;

    public const int MOVIE_REWARD = 30;
    // Runs played before the rate-us popup is shown, once
    public const int RATE_US_PLAY = 5;

    // Tutorial: the scripted rows, then the upgrade lesson's steps
    public const int TUT_NUM_LEVEL = 10;
    public const int TUT_LEVELUP = 1;
    public const int TUT_LEVELUP_END = 2;
    // Coins given at the lesson so that the first upgrade can be bought
    public const int TUT_REWARD = 10;

    // Difficulty: from each level on, the time a block holds once stepped on
    public static readonly int[] LIST_DIFF_LEVEL = { 0, 30, 60, 100, 200 };
    public static readonly float[] LIST_TIME_STEP = { 3.0f, 2.5f, 2.0f, 1.6f, 1.2f };
    public const float LEVEL_TIME_EACH = 0.2f;
    public const int LEVEL_CHANGE = 100;
    public const int LEVEL_2 = LEVEL_CHANGE;
    public const int LEVEL_3 = 2 * LEVEL_CHANGE;
    public const float BASE_TOWER_HEIGHT = 300f;
    public const int OBS_LEVEL = 30;
    // Start countdown, shown as 3, 2, 1, Go !
    public const float START_COUNT = 2.9f;

    // Block status
    public const int STATUS_SAFE = 0;
    public const int STATUS_DIE = 1;
    public const int STATUS_FALL = 2;
}
