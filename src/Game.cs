using UnityEngine;

/// <summary>
/// Runs the game: creates the StageManager, drives it and the UI every frame, starts and ends the
/// runs and the tutorial, and keeps the progress (coins, record, upgrades) in PlayerPrefs.
/// UIManager must have started before Game starts: Game sets its callbacks there.
/// </summary>
public class Game : MonoBehaviour {

    static Game _instance = null;

    [SerializeField] GameObject myStageRoot;
    [SerializeField] GameObject myUIRoot;
    [SerializeField] UILabel myLbl_Level;

    public int myGameStatus = ConstentRes.UI_STATUS_TITLE;
    public float myGameStartCount = 0;
    public bool myIsPause = false;
    public bool myIsTutorialMode = false;
    public bool myIsTutorialPlayed = false;
    public int myTutorialStep = 0;
    public bool myIsJalritoMode = false;
    public bool myIsReward = false;
    public bool myIsContinued = false;
    public int myHighestLevel = 0;
    public int myCoin = 0;
    public int myBoostLevel = 0;
    public int myCoinLevel = 0;
    public int myDropRateLevel = 0;
    public int myTimeLevel = 0;

    private StageManager myStageManager;
    private int myRecordLevel = 0;
    private int myGetCoin = 0;
    private int myPlayCount = 0;
    private bool myIsRateUsAsked = false;
    private bool myIsFirstTutorial = false;

    // Talk shown before the tutorial row of that index: the defend block, the red block, the flower.
    private string[] myLst_TutorialTalk = { "txt_tut01", null, null, "txt_tut02", null, null, "txt_tut03", null, "txt_tut04", null };

    public static Game getInstance() {
        return _instance;
    }

    void Awake() {
        _instance = this;
        LoadGame();
    }

    void Start() {
        myStageManager = new StageManager();
        myStageManager.Init(myStageRoot);
        UIManager _ui = UIManager.getInstance();
        _ui.SetUIBgOpenCallBack(StartGame);
        _ui.setSettingCallBack(() => { PauseGame(false); });
        // Hiding the title (the start buttons) opens the background, whose open callback starts the run.
        _ui.setTitleCallBack(_ui.UIBgOpen);
        _ui.SetTitleEgg(myCoin);
        _ui.ShowTitle(true);
    }

    void Update() {
        float _dt = Time.deltaTime;
        if(!myIsPause) {
            myStageManager.Process(_dt);
            if(myGameStartCount > 0) {
                myGameStartCount -= _dt;
                if(myGameStartCount <= 0) {
                    UIManager.getInstance().ShowStartUpPanel(false);
                }
            }
        }
        UIManager.getInstance().Process(_dt);
    }

    // A run: a fresh stage from the start level (the boost's head start), then the countdown
    public void StartGame() {
        myGameStatus = ConstentRes.UI_STATUS_GAME;
        myIsContinued = false;
        myIsReward = false;
        myGetCoin = 0;
        myPlayCount++;
        int _level = myIsTutorialMode ? 0 : myBoostLevel * ConstentRes.BOOST_LEVEL_EACH;
        myHighestLevel = _level;
        myStageManager.Reset(_level);
        Chararacter.getInstance().Revive(_level, -1);
        CamControl.getInstance().Reset();
        Water.getInstance().Reset();
        UIManager _ui = UIManager.getInstance();
        _ui.ShowGameUI(true);
        _ui.setInGameUIEnable(true);
        myLbl_Level.text = "" + _level;
        InGameSoundManager.Instance.PlayBGM(getStageBGM(_level), true);
        BeginCount();
        if(myIsTutorialMode) {
            UpdateTutorial(_level);
        }
    }

    void BeginCount() {
        myGameStartCount = ConstentRes.START_COUNT;
        UIManager.getInstance().ShowStartUpPanel(true);
    }

    string getStageBGM(int level) {
        if(level < ConstentRes.LEVEL_2) {
            return ConstentRes.BGM_1;
        }
        return level < ConstentRes.LEVEL_3 ? ConstentRes.BGM_2 : ConstentRes.BGM_3;
    }

    // One row up: record, level label, coin drop, stage music, tutorial
    public void UpdateLevel(int level) {
        if(level > myHighestLevel) {
            myHighestLevel = level;
        }
        myLbl_Level.text = "" + level;
        if(CoinManager.getInstance().isDrop()) {
            int _coin = 1 + myCoinLevel;
            myGetCoin += _coin;
            AddCoin(_coin);
            InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_LOOT, false);
        }
        if(level == ConstentRes.LEVEL_2 || level == ConstentRes.LEVEL_3) {
            InGameSoundManager.Instance.PlayBGM(getStageBGM(level), true);
        }
        if(myIsTutorialMode) {
            UpdateTutorial(level);
        }
    }

    // Points at the side to take next and talks about what comes; after the scripted rows the rows
    // crumble as in a normal run.
    void UpdateTutorial(int level) {
        UIManager _ui = UIManager.getInstance();
        if(level >= ConstentRes.TUT_NUM_LEVEL) {
            if(level == ConstentRes.TUT_NUM_LEVEL) {
                myStageManager.OffTutorial();
                _ui.ShowTutPointer(false);
                _ui.SetTutorialTalkKey("txt_tut05");
            }
            return;
        }
        _ui.ShowTutPointer(true, new Vector3(myStageManager.getSafeDir(level + 1) * 270, -400, 0));
        if(myLst_TutorialTalk[level] != null) {
            _ui.SetTutorialTalkKey(myLst_TutorialTalk[level]);
            _ui.ShowTutorialTalk(true);
        }
    }

    public void TutorialMode(bool isFirst) {
        myIsTutorialMode = true;
        myIsFirstTutorial = isFirst;
        myTutorialStep = 0;
    }

    public void EndTutorial() {
        myIsTutorialMode = false;
        myIsTutorialPlayed = true;
        myTutorialStep = 0;
        UIManager.getInstance().ShowTutorialTalk(false);
        SaveGame();
    }

    public void PauseGame(bool flag) {
        myIsPause = flag;
    }

    // Continue: the row the character died on becomes a safe row
    public void ContinueGame() {
        UIManager.getInstance().HideContinuePopUpNow();
        myGameStatus = ConstentRes.UI_STATUS_GAME;
        int _level = Chararacter.getInstance().getMyLevel();
        if(_level > myStageManager.mySafeLevel) {
            myStageManager.ChangeSafeLevel(_level);
        }
        Chararacter.getInstance().Revive(_level, -1);
        BeginCount();
    }

    /// <summary>
    /// Ends the run: saves, then closes the background, whose close callback shows the game over
    /// screen and then keeps the record. The first tutorial goes on to the upgrade lesson.
    /// </summary>
    public void GameOver() {
        myGameStatus = ConstentRes.UI_STATUS_GAMEOVER;
        UIManager _ui = UIManager.getInstance();
        _ui.HideContinuePopUpNow();
        _ui.ShowGameUI(false);
        _ui.ShowTutPointer(false);
        if(myIsTutorialMode && myIsFirstTutorial) {
            myTutorialStep = ConstentRes.TUT_LEVELUP;
            myGetCoin += ConstentRes.TUT_REWARD;
            AddCoin(ConstentRes.TUT_REWARD);
        }
        else if(myIsTutorialMode) {
            EndTutorial();
        }
        InGameSoundManager.Instance.PlayBGM(ConstentRes.BGM_GameOver, false);
        SaveGame();
        _ui.SetUIBgCloseCallBack(() => {
            _ui.ShowGameOver(myHighestLevel, myGetCoin);
            if(myHighestLevel > myRecordLevel) {
                myRecordLevel = myHighestLevel;
                SaveGame();
            }
        });
        _ui.UIBgClose();
    }

    // Before a retry.
    public void Reset() {
        myIsPause = false;
        UIManager.getInstance().HideGameOver();
    }

    // Title: the title's view starts again from the ground
    public void ResetCloud() {
        myStageManager.Reset(0);
        CamControl.getInstance().Reset();
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_CLOUD, false);
    }

    public void UpdateReward(int reward) {
        myIsReward = true;
        myGetCoin += reward;
        AddCoin(reward);
        SaveGame();
        UIManager.getInstance().UpdateRewardUI(myHighestLevel, myGetCoin);
    }

    public void AddCoin(int coin) {
        myCoin += coin;
        UIManager.getInstance().SetTitleEgg(myCoin);
    }

    // Buying the first upgrade in the lesson lets the upgrade popup close.
    public void UseCoin(int cost) {
        myCoin -= cost;
        UIManager.getInstance().SetTitleEgg(myCoin);
        if(myIsTutorialMode && myTutorialStep == ConstentRes.TUT_LEVELUP) {
            myTutorialStep = ConstentRes.TUT_LEVELUP_END;
            UIManager.getInstance().SetTutorialTalkKey("txt_tut04b");
        }
    }

    // True once, when enough runs have been played to ask for a rating.
    public bool CheckRateUs() {
        if(myIsRateUsAsked || myPlayCount < ConstentRes.RATE_US_PLAY) {
            return false;
        }
        myIsRateUsAsked = true;
        SaveGame();
        return true;
    }

    public int getRecordLevel() {
        return myRecordLevel;
    }

    public GameObject getmyUIRoot() {
        return myUIRoot;
    }

    public void ShowIntertitial_Other() {
        AdsManager.Instance.showInterstitial();
    }

    public void ShowIntertitial_GameOver() {
        AdsManager.Instance.showInterstitial();
    }

    public void SaveGame() {
        PlayerPrefs.SetInt("COIN", myCoin);
        PlayerPrefs.SetInt("RECORD", myRecordLevel);
        PlayerPrefs.SetInt("BOOST_LEVEL", myBoostLevel);
        PlayerPrefs.SetInt("COIN_LEVEL", myCoinLevel);
        PlayerPrefs.SetInt("DROP_LEVEL", myDropRateLevel);
        PlayerPrefs.SetInt("TIME_LEVEL", myTimeLevel);
        PlayerPrefs.SetInt("TUTORIAL_PLAYED", myIsTutorialPlayed ? 1 : 0);
        PlayerPrefs.SetInt("PLAY_COUNT", myPlayCount);
        PlayerPrefs.SetInt("RATE_US_ASKED", myIsRateUsAsked ? 1 : 0);
    }

    void LoadGame() {
        myCoin = PlayerPrefs.GetInt("COIN");
        myRecordLevel = PlayerPrefs.GetInt("RECORD");
        myBoostLevel = PlayerPrefs.GetInt("BOOST_LEVEL");
        myCoinLevel = PlayerPrefs.GetInt("COIN_LEVEL");
        myDropRateLevel = PlayerPrefs.GetInt("DROP_LEVEL");
        myTimeLevel = PlayerPrefs.GetInt("TIME_LEVEL");
        myIsTutorialPlayed = PlayerPrefs.GetInt("TUTORIAL_PLAYED") == 1;
        myPlayCount = PlayerPrefs.GetInt("PLAY_COUNT");
        myIsRateUsAsked = PlayerPrefs.GetInt("RATE_US_ASKED") == 1;
        CoinManager.getInstance().Init(myDropRateLevel);
    }
}
