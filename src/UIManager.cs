/*
 * Holds the game's UI panels and popups and is reached through a static instance set in Start.
 * Most methods forward show and hide calls to a serialized panel and set Game's myGameStatus so
 * other code knows which screen is up. Process takes a frame delta and ticks the title and
 * game-over screens. It also routes Escape and Return to closing popups or the exit prompt, and
 * places the record-level label. Opening the setting popup saves the current status in myPrevUI,
 * and closing it restores that status.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
    /// <summary>
    /// Set in Start, so getInstance returns null before this component's Start has run.
    /// </summary>
    static UIManager _instance = null;
    [SerializeField] UIPanelControl myUIBgController;
    [SerializeField] UIPanel myUIStartUpPanel;
    [SerializeField] UIGameOver myGameoverUI;
    [SerializeField] UITitle myTitleUI;
    [SerializeField]    UIUpgradePopUp myUpgradePopUp;
    [SerializeField] UISettingPopUp mySettingPopUp;
    [SerializeField] GameObject myInGameUI;
    [SerializeField] UIPopUp myContinuePopUpUI;
    [SerializeField] UIPopUp myRateUsPopUpUI;
    [SerializeField] Animator myWhiteAnimtor;
    InGameWebView myInGameWebview;
    [SerializeField] InGameWebView myInGmeWebViewScource;
    [SerializeField] UIPopUpExit myExitPopUpUI;
    [SerializeField] UITutorial myUITutorial;
    [SerializeField] GameObject myTutPointer;
    [SerializeField] TutorialTalk myTutTalk;
    [SerializeField] UITitleVideoPopUp myTitleVideoPopUp;

    ConstentRes.MyCallBack myCallBack;

    /// <summary>
    /// Status restored when the setting popup closes.
    /// </summary>
    private int myPrevUI = ConstentRes.UI_STATUS_TITLE;

    [SerializeField] GameObject myRecLbl;

    [SerializeField] GameObject myObj_TapRegion;
    // Use this for initialization
    public static UIManager getInstance() { return _instance; }
	/// <summary>
	/// Initialises each child popup. It also wires the rate-us popup so that OK opens the store and
	/// kills the character, cancel hides it, and its close event calls Die as well.
	/// </summary>
	void Start () {
        _instance = this;
        myUIBgController.Init();
        mySettingPopUp.Init();
        myUpgradePopUp.Init();
        myContinuePopUpUI.Init();
        myRateUsPopUpUI.Init();
        // The lambda looks up the character again each time OK is pressed.
        myRateUsPopUpUI.setOpenCallBack(() => { ShowRateUs();
        Chararacter.getInstance().Die(); });
        // This delegate is bound to the character instance that getInstance returns at Start time.
        myRateUsPopUpUI.setCloseEvent(new ConstentRes.MyCallBack(Chararacter.getInstance().Die));
        // The cancel button only starts the hide. Die runs when the popup's CloseEvent runs the
        // close event set above.
        myRateUsPopUpUI.setCloseCallBack(() => { myRateUsPopUpUI.HidePopUp(); });
        myExitPopUpUI.Init();
        myUITutorial.Init();
        myTitleVideoPopUp.Init();
        myRecLbl.SetActive(false);
    }
	
    public void UIBgOpen()
    {
        myUIBgController.SetStatus(ConstentRes.UI_BG_OPEN);
    }
    public void UIBgClose()
    {
        myUIBgController.SetStatus(ConstentRes.UI_BG_CLOSE);
    }
    public bool isBGON()
    {
        return myUIBgController.myIsBGON;
    }
    public void ShowStartUpPanel(bool show)
    {
        myUIStartUpPanel.gameObject.SetActive(show);
    }
    public void setTitleCallBack(ConstentRes.MyCallBack callback)
    {
        myTitleUI.setCallBack(callback);
    }
	/// <summary>
	/// Sets the status to title even when hiding. Showing also resets clouds, shows an interstitial
	/// ad, logs an analytics event with the device id and starts the title music.
	/// </summary>
	public void ShowTitle(bool show)
    {
        Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_TITLE;
        if (show)
        {
            myTitleUI.Show();
            Game.getInstance().ResetCloud();
            Game.getInstance().ShowIntertitial_Other();
            Firebase.Analytics.FirebaseAnalytics.LogEvent("INTERSTITIAL_HOME_COUNT", "UDID", SystemInfo.deviceUniqueIdentifier);
            InGameSoundManager.Instance.PlayBGM(ConstentRes.BGM_TITLE, true);

        }
        else
        {
            InGameSoundManager.Instance.StopBGM();
            myTitleUI.Hide();
        }
    }
    public void SetUIBgOpenCallBack(ConstentRes.MyCallBack callback)
    {
        myUIBgController.SetOpenedCallBack(callback);
    }
    public void SetUIBgCloseCallBack(ConstentRes.MyCallBack callback)
    {
        myUIBgController.SetClosedCallBack(callback);
    }
    public void ShowGameOver(int level, int coin)
    {
        Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_GAMEOVER;
        myGameoverUI.UpdateData(level, coin);
        myGameoverUI.Show();
    }
    public bool isGameOverDisplay()
    {
        return myGameoverUI.gameObject.activeSelf;
    }
    public void UpdateRewardUI(int level, int reward)
    {
        myGameoverUI.UpdateData(level, reward);
    }
    public void HideGameOver()
    {
        myGameoverUI.Hide();
    }
    public bool isOtherUION()
    {
        return true;
    }
    public void ShowUpgradePopup(bool show)
    {
        if (show)
        {
            myUpgradePopUp.Show();
        }
        else
        {
            myUpgradePopUp.Hide();
        }
    }
    /// <summary>
    /// A negative index refreshes contents 1 through 4, leaving out 0. Any other value refreshes
    /// just that index.
    /// </summary>
    public void UpdateUpgradePopup(int contentIndex)
    {
        if (contentIndex <= -1)
        {
            for (int i = 1; i < 5; ++i)
            {
                myUpgradePopUp.UpdateContent(i);
            }
        }
        else
        {
            myUpgradePopUp.UpdateContent(contentIndex);
        }
    }
    public void setSettingCallBack(ConstentRes.MyCallBack callback)
    {
        mySettingPopUp.setHideCallBack(callback);
    }
    /// <summary>
    /// Opening during play pauses the game. The status in force before opening is saved and
    /// replaced with the option status. Closing does not unpause here.
    /// </summary>
    public void ShowSettingPopUp(bool show)
    {
        if (show)
        {
            mySettingPopUp.Show();
            if(Game.getInstance().myGameStatus == ConstentRes.UI_STATUS_GAME)
            {
                Game.getInstance().PauseGame(true);
            }
            myPrevUI = Game.getInstance().myGameStatus;
            Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_OPTION;
        }
        else
        { 
            mySettingPopUp.Hide();
            // Restores the status saved on open. If the popup was never opened, the title status
            // set at field initialisation comes back.
            Game.getInstance().myGameStatus = myPrevUI;
        }
    }
    public void ShowGameUI(bool show)
    {
        myInGameUI.SetActive(show);
    }
    /// <summary>
    /// Sets game-over status and sends a rewarded video's reward to ContinueGame. OK plays the
    /// video, and cancel runs the popup's own cancel, which queues Game.GameOver as its close
    /// event.
    /// </summary>
    public void ShowContinuePopUp()
    {
        Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_GAMEOVER;
        AdsManager.Instance.setVideorewardCallBack(Game.getInstance().ContinueGame);
        myContinuePopUpUI.gameObject.SetActive(true);
        myContinuePopUpUI.setOpenCallBack(() => { myContinuePopUpUI.ShowVideo(); });
        myContinuePopUpUI.setCloseCallBack(() => { myContinuePopUpUI.CancelCallBack(); });
        myContinuePopUpUI.ShowPopUp();
    }
    /// <summary>
    /// Instant hide with no animation. myIsShowing is cleared here directly.
    /// </summary>
    public void HideContinuePopUpNow()
    {
        myContinuePopUpUI.gameObject.SetActive(false);
        myContinuePopUpUI.myIsShowing = false;
    }
    public bool isContinueShow()
    {
        return myContinuePopUpUI.myIsShowing;
    }
    public void ShowRateUsPopUp()
    {
        if (myRateUsPopUpUI == null)
        {
            return;
        }
        Debug.Log("Show Rate Us");
        myRateUsPopUpUI.gameObject.SetActive(true);
        myRateUsPopUpUI.UpdateContent("Rate Us!!", "Pls rate this game!!");
        myRateUsPopUpUI.ShowPopUp();
    }
    public void HideRateUsPopUpNow()
    {
        if (myRateUsPopUpUI == null)
        {
            return;
        }
        myRateUsPopUpUI.HidePopUp();
        myRateUsPopUpUI.gameObject.SetActive(false);
    }
    public void FadeInWhite()
    {
        myWhiteAnimtor.Play("UIWhiteLayerFadeIn");
    }
    public void FadeOutWhite()
    {
        myWhiteAnimtor.Play("UIWhiteLayerFadeOut");
    }
    /// <summary>
    /// Works from the frame delta passed in rather than its own Update.
    /// </summary>
    public void Process(float dt)
    {
        myGameoverUI.Process(dt);
        myTitleUI.Process(dt);
        // Back keys are ignored while the startup panel is up.
        if (!myUIStartUpPanel.gameObject.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape)|| Input.GetKeyDown(KeyCode.Return))
            {
                // Open popups take priority over the exit prompt, which appears only from the
                // title screen.
                if (getInstance().isOtherPopUpShowing())
                {
                    getInstance().CloseAllPopUp();
                }
                else if (myTitleUI.isShowing())
                {
                    getInstance().ShowExitPopUp();
                }
            }
        }
        // The record label shows during non-tutorial play when the record level is fewer than 10
        // above myHighestLevel. For example, a record of 25 and a highest of 18 give 7, so it
        // shows. A negative offset also passes.
        int offset = Game.getInstance().getRecordLevel() - Game.getInstance().myHighestLevel;
        if (offset < 10 && !Game.getInstance().myIsTutorialMode && Game.getInstance().myGameStatus == ConstentRes.UI_STATUS_GAME)
        {
            Level currentRecLevel = StageManager.getInstance().getLevel(Game.getInstance().getRecordLevel());
            myRecLbl.SetActive(true);
            // Places the label at the record level's left block height relative to the camera, so
            // it moves as the camera scrolls.
            float offsetY = currentRecLevel.myLeftBlock.transform.localPosition.y- CamControl.getInstance().gameObject.transform.localPosition.y;
            myRecLbl.transform.localPosition = new Vector3(0,offsetY,0);
            RecLevel rec = myRecLbl.GetComponent<RecLevel>();
            rec.ShowRecLevel(currentRecLevel.myDir);
        }
        else
        {
            myRecLbl.SetActive(false);
        }
    }
    /// <summary>
    /// OK handler for the rate-us popup: opens the store and hides the popup instantly.
    /// </summary>
    void ShowRateUs()
    {
        VersionManager.Instance.OpenStore();
        myRateUsPopUpUI.HidePopUpNow();
        myRateUsPopUpUI.myIsShowing = false;
    }

    public void UpdateLanguage()
    {
        mySettingPopUp.UpdateLanguage();
        myTitleUI.UpdateLanguge();
    }

    /// <summary>
    /// Creates a new webview on each call under the UI root, at the origin and unit scale. Only the
    /// latest instance is kept, and isOtherPopUpShowing and CloseAllPopUp check it.
    /// </summary>
    public void ShowWebview(string link)
    {
        myInGameWebview = GameObject.Instantiate(myInGmeWebViewScource);
        myInGameWebview.Url = link;
        myInGameWebview.transform.parent = Game.getInstance().getmyUIRoot().transform;
        myInGameWebview.transform.localPosition = Vector3.zero;
        myInGameWebview.transform.localScale = Vector3.one;
    }
    public void ShowExitPopUp()
    {
        myExitPopUpUI.gameObject.SetActive(true);
        myExitPopUpUI.ShowPopUp();
    }
    public bool isExitPopUpShow()
    {
        return myExitPopUpUI.myIsShowing;
    }
    public bool isOtherPopUpShowing()
    {
        // myInGameWebview uses Unity's object-to-bool conversion, which is true while the instance
        // exists and has not been destroyed.
        return myExitPopUpUI.myIsShowing || mySettingPopUp.myIsShowing ||
            myUpgradePopUp.myIsShowing || myContinuePopUpUI.myIsShowing || myRateUsPopUpUI.myIsShowing || myInGameWebview ||
            myTitleVideoPopUp.myIsShowing;
    }
    /// <summary>
    /// The continue popup's cancel-button callback is cleared and its cancel routine is then called
    /// directly. Unless a video is showing, that queues Game.GameOver as its close event and hides
    /// it.
    /// </summary>
    public void CloseAllPopUp()
    {
        myExitPopUpUI.HidePopUp();
        // Goes through ShowSettingPopUp so the saved status is restored.
        if (mySettingPopUp.myIsShowing)
        {
            ShowSettingPopUp(false);
        }
        myUpgradePopUp.Hide();
        myRateUsPopUpUI.HidePopUp();
        myContinuePopUpUI.setCloseCallBack(null);
        myContinuePopUpUI.CancelCallBack();
        if (myInGameWebview)
        {
            myInGameWebview.DestroyView();
        }
        myTitleVideoPopUp.HidePopUp();
    }
    public void ShowTutorial()
    {
        myUITutorial.ShowPopUp();
    }
    public void ShowTutorialWithIndex(int index)
    {
        ShowTutorialTalk(false);
        myUITutorial.ShowPopUpWithIndex(index);
    }
    public bool isTutorialShowing()
    {
        return myUITutorial.myIsShowing;
    }
    public void setInGameUIEnable(bool isEnable)
    {
        UIInGame currentUI = myInGameUI.GetComponent<UIInGame>();
        currentUI.SetUION(isEnable);
    }
    /// <summary>
    /// Moves the tap region to x = -270 when the pointer is left of centre and to 270 otherwise,
    /// keeping its y and z.
    /// </summary>
    public void ShowTutPointer(bool isShow, Vector3 pos)
    {
        myTutPointer.SetActive(isShow);
        myTutPointer.transform.localPosition = pos;
        myObj_TapRegion.SetActive(isShow);
        if(myTutPointer.transform.localPosition.x < 0)
        {
            myObj_TapRegion.transform.localPosition = new Vector3(-270, myObj_TapRegion.transform.localPosition.y, myObj_TapRegion.transform.localPosition.z);
        }
        else
        {
            myObj_TapRegion.transform.localPosition = new Vector3(270, myObj_TapRegion.transform.localPosition.y, myObj_TapRegion.transform.localPosition.z);
        }
    }
    /// <summary>
    /// Puts the pointer at the origin and leaves the tap region where it is.
    /// </summary>
    public void ShowTutPointer(bool isShow)
    {
        myTutPointer.SetActive(isShow);
        myTutPointer.transform.localPosition = Vector3.zero;
        myObj_TapRegion.SetActive(isShow);
    }
    public void ShowUpgradeTutCircle()
    {
        myUpgradePopUp.ShowTutCircle(true);
    }
    public void ShowGameOverTutCircle(bool flag)
    {
        myGameoverUI.ShowTutCircle(flag);
    }
    public void ShowTutorialTalk(bool flag)
    {
        if (flag)
        { myTutTalk.Show(); }
        else { myTutTalk.Hide(); }
    }
    public void SetTutorialTalkKey(string key)
    {
        myTutTalk.SetLocalKey(key);
    }
    public void SetShowInGameSkip(bool flag)
    {
        UIInGame currentUI = myInGameUI.GetComponent<UIInGame>();
        currentUI.ShowSkipButton(flag);
    }
    public void ShowTitleVideoPopUp()
    {
        myTitleVideoPopUp.ShowPopUp();
    }
    public void HideTitleVideoBtn()
    {
        myTitleUI.HideVideoBtn();
    }
    public void SetTitleEgg(int coin)
    {
        myTitleUI.SetNumEgg(coin);
    }
}
