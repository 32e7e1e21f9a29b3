/*
 * Setup fills the Engine's tables: sprites and sound clips under the paths the game loads, the
 * prefabs with their scripts, the animation clips, and one builder for each scene name. A builder
 * runs when its scene is loaded. It makes objects with Obj and the helpers below, then hands each
 * script its references through Add and Set, which write fields by reflection. An object that a
 * field points at must exist before the script that holds it, so builder lines nest helper calls
 * inside the Add call. Setup must run before any scene loads, because the builders load the
 * BannerBG and InGameWebView prefabs that it registers.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's editor part, in code: the prefabs, blank placeholder art and sounds, the animation
/// clips, and the builders of the two scenes with every object and serialized field the scripts
/// read. Object names are what the typed lines use.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set on the first Setup call, so later calls skip every registration below and only reset the
    /// server URL.
    /// </summary>
    static bool myIsSetUp = false;

    public static void Setup()
    {
        ConstentRes.SERVER_URL = new Uri(Path.Combine(AppContext.BaseDirectory, "server") + Path.DirectorySeparatorChar).AbsoluteUri;
        if (myIsSetUp)
        {
            return;
        }
        myIsSetUp = true;
        // Ten platform sprites, j from 1 to 2 and i from 1 to 5, under paths such as
        // image/platform/platform_2_5, each named after the last part of its path.
        for (int j = 1; j <= 2; j++)
        {
            for (int i = 1; i <= 5; i++)
            {
                Engine.AddResource("image/platform/platform_" + j + "_" + i, new Sprite { name = "platform_" + j + "_" + i });
            }
        }
        // Every public field of ConstentRes whose name starts with BGM_ or SFX_ is read as a
        // static string holding a resource path. A clip named after that path is registered there,
        // so that InGameSoundManager can load it.
        foreach (FieldInfo f in typeof(ConstentRes).GetFields())
        {
            if (f.Name.StartsWith("BGM_") || f.Name.StartsWith("SFX_"))
            {
                Engine.AddResource((string)f.GetValue(null), new AudioClip { name = (string)f.GetValue(null) });
            }
        }
        // The platform prefab gets its renderer and Block script before it is registered as a
        // resource.
        GameObject _platform = new GameObject("platform");
        Add<SpriteRenderer>(_platform);
        Add<Block>(_platform);
        Engine.AddResource("Prefab/platform/platform", _platform);
        // Each of these prefabs is registered first and then given its sprite and script. Both
        // steps work on the same object, so the order does not matter here.
        Add<Obstacle>(Drawn(Prefab("Prefab/Flower")));
        Add<Obstacle>(Drawn(Prefab("Prefab/FireBallTrigger")));
        Add<DefendBlock>(Drawn(Prefab("Prefab/DefendBlock")));
        Add<DefendBlock>(Drawn(Prefab("Prefab/DefendBlock_Lv2")));
        // Prefabs without components, registered only so that loading these paths returns an
        // object.
        foreach (string path in new[] { "Block", "Block2", "Rock", "Eff_Die", "Explode", "BestRec" })
        {
            Prefab("Prefab/" + path);
        }
        Add<InGameWebView>(Prefab("Prefab/InGameWebView"));
        // Registered after its child sprite exists, because MarkAsset only walks the children
        // present at the moment of registration.
        GameObject _banner = new GameObject("BannerBG");
        Sprite("BannerBGSprite", _banner, "banner bg");
        Engine.AddResource("Prefab/BannerBG", _banner);

        // Arguments are the length in seconds, the method sent at the clip's end, and the scale
        // rule: 1 shows the object at the start, -1 hides it at the end, and 0 does neither. The
        // UI clips therefore only send SetOpened or SetClosed.
        Engine.AddClip("UI_Open", 0.3f, "SetOpened", 0);
        Engine.AddClip("UI_Close", 0.3f, "SetClosed", 0);
        // The popups' clip names are swapped on purpose: the "Close" clip shows the popup.
        Engine.AddClip("UIPopUpClose", 0.3f, "OpenEvent", 1);
        Engine.AddClip("UIPopUpOpen", 0.3f, "CloseEvent", -1);
        // Status1 shows its object and sends nothing; Status0 hides its object and sends
        // HideEvent.
        Engine.AddClip("Status1", 0.3f, null, 1);
        Engine.AddClip("Status0", 0.3f, "HideEvent", -1);

        // These keys are the names that scene loads must pass, "Scene/MainGame2" with its folder
        // prefix.
        Engine.AddScene("Loading", BuildLoading);
        Engine.AddScene("Scene/MainGame2", BuildMainGame);
    }

    /// <summary>
    /// The loading scene: a UI root and an AdsManager, followed by the loading screen and its
    /// force-update popup.
    /// </summary>
    static void BuildLoading()
    {
        GameObject _root = Obj("UI Root", null);
        Add<UIRoot>(_root);
        // The AdsManager object has no parent, so it sits beside the UI root rather than under it.
        Add<AdsManager>(Obj("AdsManager", null), "bannerBGSource", Resources.Load("Prefab/BannerBG"));
        GameObject _loading = Obj("Loading", _root);
        // Three tutorial images and two backgrounds, all built inactive.
        GameObject[] _tutorials = new GameObject[3];
        for (int i = 0; i < _tutorials.Length; i++)
        {
            _tutorials[i] = Sprite("LoadTutorial" + i, _loading, "loading tutorial " + i, false).gameObject;
        }
        GameObject[] _bgs = { Sprite("LoadBg0", _loading, "loading bg 0", false).gameObject, Sprite("LoadBg1", _loading, "loading bg 1", false).gameObject };
        // Each value must match its field's type, or FieldInfo.SetValue throws. For that reason
        // mylogo gets the UISprite itself, while myLOAD_A and myLOAD_B get GameObjects.
        Add<UILoading>(_loading,
            "mySlider", Add<UISlider>(Obj("LoadingSlider", _loading)),
            "myLOAD_A", Sprite("LoadA", _loading, "loading a", false).gameObject,
            "myLOAD_B", Sprite("LoadB", _loading, "loading b", false).gameObject,
            "mylogo", Sprite("Logo", _loading, "small logo", false),
            "myTutorialImg", _tutorials,
            "myBgObj", _bgs,
            "myForceUpdatePopUp", Popup<UIPopUp>("ForceUpdatePopUp", _root, "BtnUpdateOK", null, "Update", "txt_update"));
    }

    /// <summary>
    /// The game scene: the stage with its character and water, the camera, the title, in-game,
    /// start-up and game-over screens, the popups, the UIManager that holds them all, and finally
    /// Game.
    /// </summary>
    static void BuildMainGame()
    {
        GameObject _root = Obj("UI Root", null);
        Add<UIRoot>(_root);
        GameObject _stage = Obj("Stage", null);
        // Character and Water hang under Stage, which Game later receives as myStageRoot.
        Add<Chararacter>(Drawn(Obj("Character", _stage)));
        Add<Water>(Obj("Water", _stage));
        // Add<Camera> returns the Camera, and CamControl goes on the same object. Engine.Show
        // centres its view on the first active object that has a camera.
        Add<CamControl>(Add<Camera>(Obj("Camera", null)).gameObject);
        GameObject _debug = Obj("Debug", null);
        Add<Renderer>(_debug);
        Add<Test1>(_debug);
        Add<test>(_debug);

        GameObject _title = Obj("Title", _root);
        Add<UIPanel>(_title);
        Add<UITitle>(_title,
            "myLbl_Egg", Label("LblEgg", _title, "0"),
            "myBtnVideo", Button<BtnPopUpCallBack>("BtnTitleVideo", _title, "Video"),
            "myLogo", Sprite("TitleLogo", _title, "title logo"));
        // A null text with a key gives a label whose empty text is filled from the localization
        // key.
        Button<BtnGameStartCallBack>("BtnStart", _title, null, "txt_start");
        Button<UITutorialCallBack>("BtnTutorial", _title, null, "txt_tutorial");
        Button<BtnCheatStartCallBack>("BtnCheat", _title, "Cheat");
        Button<BtnShareCallBack>("BtnShare", _title, "Share");
        Button<BtnOptionCallBack>("BtnTitleOption", _title, "Option");

        // InGameUI is built inactive, so Find and Tap reach none of its buttons until the object
        // is switched on.
        GameObject _inGame = Obj("InGameUI", _root, false);
        Add<UIInGame>(_inGame,
            "myBtn_Skip", Button<BtnSkipCallBack>("BtnSkip", _inGame, "Skip").gameObject,
            "myBtn_Option", Button<BtnOptionCallBack>("BtnOption", _inGame, "Option").gameObject,
            "myBtn_Help", Button<BtnHelpCallBack>("BtnHelp", _inGame, "Help").gameObject);
        Button<BtnLeftCallBack>("BtnLeft", _inGame, "Left");
        Button<BtnRightCallBack>("BtnRight", _inGame, "Right");
        // The level label is kept in a variable so that the final Add<Game> line can pass it in.
        UILabel _level = Label("LblLevel", _inGame, "0");

        GameObject _startUp = Obj("StartUpPanel", _root, false);
        Add<UIPanel>(_startUp);
        // The label and the LabelStartUp script share one object.
        Add<LabelStartUp>(Label("LabelStartUp", _startUp, "").gameObject);

        GameObject _over = Obj("GameOver", _root, false);
        Add<UIGameOver>(_over,
            "myHighestScoreLabel", Label("LblGameOverLevel", _over, "0"),
            "myCoinGetLabel", Label("LblGameOverCoin", _over, "0"),
            "myBtnMovie", Button<BtnMovieCallBack>("BtnMovie", _over, "Movie").gameObject,
            "myTitleSprite", Sprite("GameOverTitle", _over, "GAME OVER"),
            "myTutCirlce", Sprite("GameOverTutCircle", _over, "tutorial circle", false).gameObject,
            "myNewRec", Sprite("NewRec", _over, "new record", false).gameObject,
            "myLbl_BestRec", Label("LblBestRec", _over, "0"));
        Button<BtnOKCallBack>("BtnOK", _over, "OK");
        Button<BtnRetryCallBack>("BtnRetry", _over, "Retry");
        Button<BtnUpgradeCallBack>("BtnUpgrade", _over, "Upgrade");
        Button<BtnShareGameOverCallBack>("BtnShareGameOver", _over, "Share");

        GameObject _upgrade = Obj("UpgradePopUp", _root, false);
        // The order is boost, coin, drop, time. UIUpgradePopUp reads button slot - 1 and the name
        // key of the same index, so this order must not change.
        UILevelButton[] _levels = {
            LevelButton<BtnLevelBoostCallBack>("BtnLevelBoost", _upgrade),
            LevelButton<BtnLevelCoinCallBack>("BtnLevelCoin", _upgrade),
            LevelButton<BtnLevelDropCallBack>("BtnLevelDrop", _upgrade),
            LevelButton<BtnLevelTimeCallBack>("BtnLevelTime", _upgrade) };
        Add<UIUpgradePopUp>(_upgrade, "myLevelButtons", _levels,
            "myTutCircle", Sprite("UpgradeTutCircle", _upgrade, "tutorial circle", false).gameObject);
        Button<BtnUpgradeCloseCallBack>("BtnUpgradeClose", _upgrade, "Close");

        GameObject _setting = Obj("SettingPopUp", _root, false);
        Add<Animator>(_setting);
        UISlider _bgm = Add<UISlider>(Obj("SliderBGM", _setting));
        // Add sets the script's mySlider and returns the script, whose OnValueChange then becomes
        // the slider's change handler. The SFX slider below is wired the same way.
        _bgm.onChange = Add<SlideBgm>(_bgm.gameObject, "mySlider", _bgm).OnValueChange;
        UISlider _sfx = Add<UISlider>(Obj("SliderSFX", _setting));
        _sfx.onChange = Add<SlideSFX>(_sfx.gameObject, "mySlider", _sfx).OnValueChange;
        UIPopupList _list = Add<UIPopupList>(Obj("LanguageList", _setting));
        // Shell's select line must name one of these exact strings. The line is split into at most
        // three parts, so an item may contain spaces.
        _list.items.AddRange(new[] { "English", "日本語", "繁體中文" });
        _list.onChange = Add<UIDropDownList>(_list.gameObject).OnSelectionChange;
        Add<UISettingPopUp>(_setting, "myBGMSlider", _bgm, "mySFXSlider", _sfx,
            "myTitleSprite", Sprite("SettingTitle", _setting, "setting"), "myPopUpList", _list);
        Button<BtnSettingCloseCallBack>("BtnSettingClose", _setting, "Close");
        // Button puts the label on the same object as the script, so the script's label field is
        // filled from that object once Button returns.
        BtnJalritoCallBack _jalrito = Button<BtnJalritoCallBack>("BtnJalrito", _setting, "Jalrito's\nMode:\nOFF");
        Set(_jalrito, "myLbl_Jalrito", _jalrito.GetComponent<UILabel>());
        Button<BtnCreditCallBack>("BtnCredit", _setting, "Credit");
        Button<BtnPrivacyCallBack>("BtnPrivacy", _setting, "Privacy");
        Button<BtnGameCenterCallBack>("BtnGameCenter", _setting, "Ads Test");

        // The tutorial popup has no content key, so its content label has no localization.
        UITutorial _tutorial = Popup<UITutorial>("TutorialPopUp", _root, "BtnTutorialNext", "BtnTutorialClose", "Help", null);
        GameObject[] _pages = new GameObject[5];
        for (int i = 0; i < _pages.Length; i++)
        {
            // Page i gets key txt_help(i + 1), so page 0 reads txt_help1 and page 4 reads
            // txt_help5.
            _pages[i] = Label("TutorialPage" + i, _tutorial.gameObject, "", "txt_help" + (i + 1)).gameObject;
        }
        // Popup has already added UITutorial, so the page array is written into it afterwards with
        // Set.
        Set(_tutorial, "myPages", _pages);

        // TutorialTalk is inactive and RecLevel is active. Both exist before UIManager so that its
        // fields can hold them.
        GameObject _talk = Obj("TutorialTalk", _root, false);
        GameObject _rec = Obj("RecLevel", _root);
        // The GetComponent calls below read scripts added earlier in this builder, so the screens
        // and popups must be built before this line.
        Add<UIManager>(Obj("UIManager", _root),
            "myUIBgController", Add<UIPanelControl>(Add<Animator>(Obj("UIBg", _root)).gameObject),
            "myUIStartUpPanel", _startUp.GetComponent<UIPanel>(),
            "myGameoverUI", _over.GetComponent<UIGameOver>(),
            "myTitleUI", _title.GetComponent<UITitle>(),
            "myUpgradePopUp", _upgrade.GetComponent<UIUpgradePopUp>(),
            "mySettingPopUp", _setting.GetComponent<UISettingPopUp>(),
            "myInGameUI", _inGame,
            "myContinuePopUpUI", Popup<UIPopUp>("ContinuePopUp", _root, "BtnContinueOK", "BtnContinueCancel", "Continue", "txt_continue"),
            "myRateUsPopUpUI", Popup<UIPopUp>("RateUsPopUp", _root, "BtnRateUsOK", "BtnRateUsCancel", "", null),
            "myWhiteAnimtor", Add<Animator>(Obj("WhiteLayer", _root)),
            "myInGmeWebViewScource", ((GameObject)Resources.Load("Prefab/InGameWebView")).GetComponent<InGameWebView>(),
            "myExitPopUpUI", Popup<UIPopUpExit>("ExitPopUp", _root, "BtnExitOK", "BtnExitCancel", "Exit", "txt_exit"),
            "myUITutorial", _tutorial,
            "myTutPointer", Sprite("TutPointer", _root, "pointer", false).gameObject,
            "myTutTalk", Add<TutorialTalk>(_talk, "myLocal", Add<UIEnhanceLocalize>(Label("LblTalk", _talk, "").gameObject)),
            "myTitleVideoPopUp", Popup<UITitleVideoPopUp>("TitleVideoPopUp", _root, "BtnTitleVideoOK", "BtnTitleVideoCancel", "Free Coins", "txt_video"),
            "myRecLbl", _rec,
            "myObj_TapRegion", Sprite("TapRegion", _root, "tap region", false).gameObject);
        // RecLevel's script is added after UIManager, which only needs the object, and its two
        // labels are made here.
        Add<RecLevel>(_rec, "myLbl_L", Label("RecLevelL", _rec, "Best").gameObject, "myLbl_R", Label("RecLevelR", _rec, "Best").gameObject);

        // Game starts after the UI it sets up.
        Add<Game>(Obj("Game", null), "myStageRoot", _stage, "myUIRoot", _root, "myLbl_Level", _level);
    }

    /// <summary>
    /// The object is named after the last path segment, so "Prefab/DefendBlock_Lv2" gives
    /// "DefendBlock_Lv2".
    /// </summary>
    static GameObject Prefab(string path)
    {
        GameObject _go = new GameObject(Path.GetFileName(path));
        Engine.AddResource(path, _go);
        return _go;
    }

    /// <summary>
    /// The parent is attached before SetActive. An inactive object leaves its whole subtree
    /// inactive in the hierarchy.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject _go = new GameObject(name);
        if (parent != null)
        {
            _go.transform.parent = parent.transform;
        }
        _go.SetActive(active);
        return _go;
    }

    // Adds a component and sets its serialized fields: name, value, name, value...
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        // An odd number of field arguments throws IndexOutOfRangeException on the last name, and
        // each name must be a string.
        T _component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(_component, (string)fields[i], fields[i + 1]);
        }
        return _component;
    }

    /// <summary>
    /// Walks from the runtime type up through its base types, because GetField with DeclaredOnly
    /// does not see private fields that a base class declares. The first match wins, so a derived
    /// field hides a base field of the same name. An unknown name throws, which stops the scene
    /// build at the bad line.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo _field = t.GetField(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (_field != null)
            {
                _field.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException(target.GetType().Name + " has no field " + field);
    }

    /// <summary>
    /// A null key adds no localization component; an empty text stays empty until one fills it.
    /// </summary>
    static UILabel Label(string name, GameObject parent, string text, string key = null)
    {
        GameObject _go = Obj(name, parent);
        UILabel _label = Add<UILabel>(_go);
        _label.text = text;
        if (key != null)
        {
            Add<UIEnhanceLocalize>(_go).key = key;
        }
        return _label;
    }

    // A world object drawn with a blank placeholder sprite of its own name.
    static GameObject Drawn(GameObject go)
    {
        Add<SpriteRenderer>(go).sprite = new Sprite { name = go.name };
        return go;
    }

    static UISprite Sprite(string name, GameObject parent, string sprite, bool active = true)
    {
        // The active flag applies to this object only; the sprite name is what Show prints.
        UISprite _sprite = Add<UISprite>(Obj(name, parent, active));
        _sprite.spriteName = sprite;
        return _sprite;
    }

    // A touchable object: collider, button and its script, with its text as a label on it.
    static T Button<T>(string name, GameObject parent, string text, string key = null) where T : Component
    {
        // When both text and key are null, the result is a plain object with no label. Otherwise a
        // label is made, with empty text when only a key is given, as for BtnStart. The collider
        // lets Engine.Tap refuse the button when the collider is disabled.
        GameObject _go = text == null && key == null ? Obj(name, parent) : Label(name, parent, text ?? "", key).gameObject;
        Add<Collider>(_go);
        Add<UIButton>(_go);
        return Add<T>(_go);
    }

    static UILevelButton LevelButton<T>(string name, GameObject parent) where T : Component
    {
        // A level button is a button without text whose four child labels are named after it, such
        // as BtnLevelBoostName and BtnLevelBoostCost.
        GameObject _go = Button<T>(name, parent, null).gameObject;
        return Add<UILevelButton>(_go,
            "myLbl_Name", Label(name + "Name", _go, ""),
            "myLbl_level", Label(name + "Level", _go, ""),
            "myLbl_Desc", Label(name + "Desc", _go, ""),
            "myLbl_Cost", Label(name + "Cost", _go, ""));
    }

    // A popup with an Animator, OK and cancel buttons, a title and a content label.
    static T Popup<T>(string name, GameObject parent, string ok, string cancel, string title, string contentKey) where T : Component
    {
        // Popups start inactive. Both buttons get BtnPopUpCallBack, and a null cancel name leaves
        // the cancel field null with no button made.
        GameObject _go = Obj(name, parent, false);
        Add<Animator>(_go);
        return Add<T>(_go,
            "myOKCallBackClass", Button<BtnPopUpCallBack>(ok, _go, "OK"),
            "myCancelCallBackClass", cancel == null ? null : Button<BtnPopUpCallBack>(cancel, _go, "Cancel"),
            "myTitle", Label(name + "Title", _go, title),
            "myContent", Label(name + "Content", _go, "", contentKey));
    }
}
