/*
 * Controls the game-over panel: UpdateData sets the level, best record and coin target, and Show
 * picks a language title and tutorial hints. Process, given elapsed time, counts the coin label up
 * to the target and then triggers an interstitial ad.
 */
using UnityEngine;
using Firebase.Analytics;

public class UIGameOver : MonoBehaviour {

    [SerializeField]
    private UILabel myHighestScoreLabel;

    [SerializeField]
    private UILabel myCoinGetLabel;

    [SerializeField]
    private GameObject myBtnMovie;

    [SerializeField]
    private UISprite myTitleSprite;

    [SerializeField]
    private GameObject myTutCirlce;

    [SerializeField]
    private GameObject myNewRec;

    [SerializeField]
    private UILabel myLbl_BestRec;

    /// <summary>
    /// myDisplayScore keeps the last count shown, and each UpdateData starts the next count from
    /// it.
    /// </summary>
    private int myFinalScore = 0;
    private int myDisplayScore = 0;
    private int myStartScore = 0;
    private float myTimer = 0f;

 

	// Use this for initialization
	void Start () {
	
	}

    public void UpdateData(int level,int coin)
    {
        myHighestScoreLabel.text = level + "";
        myTimer = 0;
        // The count starts at the value last shown, not at zero, so a shown 30 with a new coin
        // value of 50 counts from 30 to 50.
        myStartScore = myDisplayScore;
        myFinalScore = coin;

        UpdateMovieStatus();


        // A level above the stored record is flagged as a new record and shown as best; the record
        // itself is not changed here.
        if (level > Game.getInstance().getRecordLevel())
        {
            myNewRec.SetActive(true);
            myLbl_BestRec.text = "" + level;
        }
        else
        {
            myNewRec.SetActive(false);
            myLbl_BestRec.text = "" + Game.getInstance().getRecordLevel();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        myTimer = 0;

        // Japanese and traditional Chinese get their own title sprites, and every other language
        // uses the default.
        if (LanguageManager.Instance.mySelectedLang.CompareTo("jap") == 0)
        {
            myTitleSprite.spriteName = "GAME OVER_JP";
        }
        else if (LanguageManager.Instance.mySelectedLang.CompareTo("hant") == 0)
        {
            myTitleSprite.spriteName = "GAME OVER_TC";
        }
        else
        {
            myTitleSprite.spriteName = "GAME OVER";
        }


        UpdateMovieStatus();

        // The tutorial circle and the tutorial talk appear only in tutorial mode.
        myTutCirlce.SetActive(Game.getInstance().myIsTutorialMode);

        if(Game.getInstance().myIsTutorialMode)
        {
            UIManager.getInstance().SetTutorialTalkKey("txt_tut04a");
            UIManager.getInstance().ShowTutorialTalk(true);
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void UpdateMovieStatus()
    {
        bool isVideoReady = AdsManager.Instance.isVideoAvailable();

        // The video button is hidden if a reward was already taken, no video is ready, or the
        // tutorial is running.
        if(Game.getInstance().myIsReward || !isVideoReady || Game.getInstance().myIsTutorialMode)
        {
            myBtnMovie.SetActive(false);
        }else
        {
            myBtnMovie.SetActive(true);
        }
    }

    public void Process(float dt)
    {
        if (Game.getInstance().myIsPause)
            return;

        // The timer moves 3 per second, so the count lasts about a third of a second; a dt of 0.1
        // moves it 0.3 per call.
        if (myTimer <= 1)
        {
            myTimer += dt*3;
            // Mathf.Lerp clamps the timer at 1, so the final step shows exactly the coin target.
            myDisplayScore = (int)Mathf.Lerp(myStartScore, myFinalScore, myTimer);
            myCoinGetLabel.text = myDisplayScore + "";

            // Once past 1 the block no longer runs, so the interstitial and its event fire once
            // per timer reset.
            if(myTimer > 1f)
            {
                Game.getInstance().ShowIntertitial_GameOver();
                FirebaseAnalytics.LogEvent("INTERSTITIAL_GG_COUNT", "UDID", SystemInfo.deviceUniqueIdentifier);
            }

        }
    }

    public void ShowTutCircle(bool flag)
    {
        myTutCirlce.SetActive(flag);
    }
	
}
