/*
 * Runs the startup loading screen. Work starts only when the server-settings download callback set
 * in Start launches Init, which checks asset bundles, sets up the language logo and validates the
 * client version. The progress bar has two halves. Update fills the first half from asset-bundle
 * download counts, and DisplayLoadingScreen fills the second half from the async scene load. Init
 * sets isFinishStartUp only after a valid version check, and this flag gates the timed scene load,
 * sound preloading and activation in Update. A rejected version shows the force-update popup
 * instead. Tutorial images change at random every 60 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class UILoading : MonoBehaviour
{
    /// <summary>
    /// Handle of the scene load. It stays null until DisplayLoadingScreen starts it, and Update
    /// drives activation only once it is set.
    /// </summary>
    AsyncOperation async = null;
    
    private bool isSoundLoaded = false;
    private float myTimer = 0;
    /// <summary>
    /// Countdown of 0.3 s between showing a full bar and allowing the scene to activate. It is
    /// positive only while that countdown runs.
    /// </summary>
    private float myActivationTimer = 0;
    /// <summary>
    /// Delay after startup finishes before the scene load and sound preloading begin.
    /// </summary>
    private float WAIT_TIME = 0.3f;
    /// <summary>
    /// Seconds until the next tutorial image swap. It is reset to 60 after each swap.
    /// </summary>
    private float myTutorialTimer = 60;

    [SerializeField] private UISlider mySlider;

    [SerializeField] private GameObject myLOAD_A;
    [SerializeField] private GameObject myLOAD_B;

    private bool isFinishStartUp = false;
    private bool myIsStartLoadAsset = false;
    [SerializeField] UISprite mylogo;
    [SerializeField] private GameObject[] myTutorialImg;
    int myCurrentIndex = 0;
    [SerializeField] private GameObject[] myBgObj;

    [SerializeField] private UIPopUp myForceUpdatePopUp;

    /// <summary>
    /// Waits for the asset bundle check, marks the download half of the bar done and picks the logo
    /// for the selected language. It leaves isFinishStartUp false if the client version is
    /// rejected, so Update never moves past the download bar.
    /// </summary>
    IEnumerator Init()
    {
        StartCoroutine(VersionManager.Instance.initAssetbundle());
        yield return new WaitUntil(VersionManager.Instance.FinishCheckAssetBundle);

        mySlider.value = 0.5f;
        
        LanguageManager.Instance.Init();
        mylogo.gameObject.SetActive(true);
        // Language codes other than "jap" and "hant" fall back to the default logo.
        if (LanguageManager.Instance.mySelectedLang.CompareTo("jap") == 0)
        {            
            mylogo.spriteName = "small logo jp";            
        }
        else if (LanguageManager.Instance.mySelectedLang.CompareTo("hant") == 0)
        {
            mylogo.spriteName = "small logo tc";
        }
        else
        {
            mylogo.spriteName = "small logo";
        }
        bool validVersion = VersionManager.Instance.checkClientVersion();
        if (!validVersion)
        {
            ShowForceUpdatePopUp();
            yield break;
        }
        isFinishStartUp = true;
    }

    void Start()
    {
        myForceUpdatePopUp.Init();
        InGameSoundManager.Instance.Init();
        ServerSettingManager.Instance.Init();
        // Init runs only after server settings have downloaded, so nothing past the download bar
        // can progress before that.
        ServerSettingManager.Instance.setDownloadedCallBack(() => { StartCoroutine(Init());  });
        if (mySlider != null)
        {
            mySlider.value = 0f;
        }
        if ((myLOAD_A != null) && (myLOAD_B != null))
        {
            myLOAD_A.SetActive(false);
            myLOAD_B.SetActive(false);
            // The integer Range excludes its upper bound, so rdm is 0 or 1, an even pick between
            // the two loading visuals.
            int rdm = Random.Range(0, 2);
            if (rdm == 0)
            {
                myLOAD_A.SetActive(true);
           }
            else
            {
                myLOAD_B.SetActive(true);
            }
        }
        // Starts on a random tutorial image and expects at least one to be assigned.
        int rdm2 = Random.Range(0, myTutorialImg.Length);
        ShowTutorial(rdm2);
    }

    public void ShowBgObj(int index)
    {
        for(int i = 0; i < myBgObj.Length; ++i)
        {
            myBgObj[i].SetActive(false);
        }
        int rdm = Random.Range(0, myBgObj.Length);
        myBgObj[rdm].SetActive(true);
    }

    /// <summary>
    /// Hides every tutorial image, shows the one at index and records it so Update can avoid
    /// repeating it.
    /// </summary>
    public void ShowTutorial(int index)
    {
        for (int i=0; i < myTutorialImg.Length; ++i)
        {
            myTutorialImg[i].SetActive(false);
        }
        myCurrentIndex = index;
        myTutorialImg[index].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Tutorial rotation runs whatever the loading state.
        myTutorialTimer -= Time.deltaTime;
        if (myTutorialTimer <= 0)
        {
            int rdm = Random.Range(0, myTutorialImg.Length);
            // Picks a different image from the current one, when there is more than one.
            while (rdm == myCurrentIndex && myTutorialImg.Length > 1)
            {
                rdm = Random.Range(0, myTutorialImg.Length);
            }
            ShowTutorial(rdm);
            myTutorialTimer = 60f;
        }
        // Only the first half of the bar belongs to downloads. Once the scene load pushes the bar
        // to 0.5 or more, this branch is skipped. A needed count of -1 leaves the bar unchanged.
        if (mySlider.value < 0.5f)
        {
            if (VersionManager.Instance.getNeededDownloadCount() != -1)
            {
                // The counts are divided as floats, so the bar moves with each download (e.g. 3/4
                // -> 0.375).
                float downloadProgress = ((float)VersionManager.Instance.getDownloadedCount() / VersionManager.Instance.getNeededDownloadCount()) * 0.5f;
                Debug.Log("DownalodProgress: " + downloadProgress);
                mySlider.value = downloadProgress;
            }
        }
        // Everything below waits for Init to finish with a valid client version.
        if (!isFinishStartUp)
        {
            return;
        }
        // Runs once. After 0.3 s of frames the scene load and sound preload start, and
        // isSoundLoaded stops this branch from repeating.
        if (myTimer < WAIT_TIME && !isSoundLoaded)
        {
            myTimer += Time.deltaTime;

            if (myTimer >= WAIT_TIME)
            {
                StartCoroutine(DisplayLoadingScreen("Scene/MainGame2"));
                LoadSound();
                isSoundLoaded = true;
            }
        }
        if (async != null)
        {
            // Activation also requires the server settings to have arrived.
            if (ServerSettingManager.Instance.IsReceiveSetting() && isSoundLoaded)
            {
                // Unity holds progress at 0.9 while allowSceneActivation is false, so this is the
                // loaded-and-waiting state. The bar is filled and a 0.3 s countdown starts. The
                // allowSceneActivation check keeps it from re-arming after activation is granted.
                if (async.progress >= 0.9f && myActivationTimer <= 0 && !async.allowSceneActivation)
                {
                    if (mySlider != null)
                    {
                        mySlider.value = 1;
                        myActivationTimer = 0.3f;
                    }
                }
                if (myActivationTimer > 0)
                {
                    myActivationTimer -= Time.deltaTime;
                    if (myActivationTimer <= 0)
                    {
                        // Lets the new scene replace this one after the full bar has shown for 0.3
                        // s.
                        async.allowSceneActivation = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the scene load only once and maps its progress onto the second half of the bar. For
    /// example, progress 0.4 gives 0.5 + 0.4 × 0.5 = 0.7. The loop ends when the scene activates,
    /// which Update allows.
    /// </summary>
    IEnumerator DisplayLoadingScreen(string sceneName)
    {
        if (async == null)
        {
            async = SceneManager.LoadSceneAsync(sceneName);
            Debug.Log("Loading " + async.progress);
            // Holding activation back lets Update choose when to switch scenes.
            async.allowSceneActivation = false;
            while (!async.isDone)
            {
                // Progress stops at 0.9 while activation is held, so the final fill to 1 is left
                // to Update.
                if (async.progress < 0.9f)
                {
                    if (mySlider != null)
                    {
                        mySlider.value = 0.5f + (async.progress) * 0.5f;
                    }
                }
                yield return null;
            }
        }
        yield return 0;
    }

    /// <summary>
    /// Asks the sound manager to preload each music and effect clip before the main scene loads.
    /// </summary>
    public void LoadSound()
    {
        // add music clip access(s)
        InGameSoundManager.Instance.PreLoad(ConstentRes.BGM_TITLE);
        InGameSoundManager.Instance.PreLoad(ConstentRes.BGM_1);
        InGameSoundManager.Instance.PreLoad(ConstentRes.BGM_2);
        InGameSoundManager.Instance.PreLoad(ConstentRes.BGM_3);
        InGameSoundManager.Instance.PreLoad(ConstentRes.BGM_GameOver);
        // add sound clip access(s)
        InGameSoundManager.Instance.PreLoad(ConstentRes.SFX_BTN);
        InGameSoundManager.Instance.PreLoad(ConstentRes.SFX_CD);
        InGameSoundManager.Instance.PreLoad(ConstentRes.SFX_CDE);
        InGameSoundManager.Instance.PreLoad(ConstentRes.SFX_CLOUD);
        InGameSoundManager.Instance.PreLoad(ConstentRes.SFX_GO);
        InGameSoundManager.Instance.PreLoad(ConstentRes.SFX_HIT);
        InGameSoundManager.Instance.PreLoad(ConstentRes.SFX_JUMP);
        InGameSoundManager.Instance.PreLoad(ConstentRes.SFX_LOOT);
        InGameSoundManager.Instance.PreLoad(ConstentRes.SFX_SKILLUP);
        InGameSoundManager.Instance.PreLoad(ConstentRes.SFX_WARN);
        InGameSoundManager.Instance.PreLoad(ConstentRes.SFX_TITLEBTN);
    }
    /// <summary>
    /// Rewires the OK button to open the store, replacing the video action set in UIPopUp.Init.
    /// </summary>
    public void ShowForceUpdatePopUp()
    {
        Debug.Log("Show Force Update;");
        myForceUpdatePopUp.gameObject.SetActive(true);
        myForceUpdatePopUp.setOpenCallBack(() => { ForceUpdateCallback(); });
        myForceUpdatePopUp.ShowPopUp();
    }
    /// <summary>
    /// Hides without animation and clears myIsShowing itself so later checks see the popup as
    /// closed.
    /// </summary>
    public void HideForceUpdatePopUp()
    {
        Debug.Log("Hide Force Update;");
        myForceUpdatePopUp.gameObject.SetActive(false);
        myForceUpdatePopUp.myIsShowing = false;
    }
    public void ForceUpdateCallback()
    {
        Debug.Log("ForceUpdateCallback");
        VersionManager.Instance.OpenStore();
    }
}
