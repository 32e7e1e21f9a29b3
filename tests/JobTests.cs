/*
 * Each test drives the game through a Play harness the way a player would, from loading to the
 * title, runs, game over and the popups. p.Do runs commands such as "tap X", "wait s", "slide",
 * "select" and "key" in order and returns what they logged, including a "cannot tap" line for a
 * refused tap. p.Screen holds the drawn lines as "Name: content", p.Shows checks for one such
 * line, and p.Log keeps the whole run's log. Play.Game, Play.Level and Play.Stage expose the
 * running game, so tests can check coins, status and rows directly. Constructor arguments seed
 * coins, prefs, the settings text, loading and whether the tutorial was played.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, from the start as a player reaches it.
/// </summary>
public class JobTests
{
    [Fact]
    public void LoadingBringsSettingsAndContentThenOpensTheTitle()
    {
        // Without load the game starts at the loading screen, so the loop steps in 0.01 s waits,
        // at most 60 times, until Play.Game exists, gathering every slider and logo line seen on
        // the way.
        Play p = new Play(load: false);
        List<string> _slider = new List<string>();
        for (int i = 0; i < 60 && Play.Game == null; i++)
        {
            _slider.AddRange(p.Screen.Split('\n').Where(l => l.StartsWith("LoadingSlider") || l.StartsWith("Logo")));
            p.Do("wait 0.01");
        }
        string _log = string.Join("\n", p.Log);
        Assert.Contains("ENABLE_ADS True", _log);
        // The log key is spelled as the game writes it; the test matches that text exactly.
        Assert.Contains("DownalodProgress: 0.25", _log);
        Assert.Contains("LoadingSlider: slider 0.5", _slider);
        // Needs at least one slider value above 0.5 by string order that is not 1, such as "slider
        // 0.75", so the bar moves through an in-between value before filling.
        Assert.Contains(_slider, l => l.StartsWith("LoadingSlider") && l.CompareTo("LoadingSlider: slider 0.5") > 0 && l != "LoadingSlider: slider 1");
        Assert.Contains("LoadingSlider: slider 1", _slider);
        Assert.Contains("Logo: [small logo]", _slider);
        Assert.NotNull(Play.Game);
        Assert.True(p.Shows("BtnStart: Start"));
    }

    [Fact]
    public void TitleShowsCoinsAndItsVideoPaysCoins()
    {
        Play p = new Play(coins: 5);
        string _log = string.Join("\n", p.Log);
        Assert.Contains("sound Sound/bgm_title loop", _log);
        Assert.Contains("sound Sound/sfx_cloud", _log);
        Assert.Contains("ads: show interstitial", _log);
        Assert.True(p.Shows("LblEgg: 5"));
        p.Do("tap BtnTitleVideo", "wait 0.5", "tap BtnTitleVideoOK", "wait 0.5");
        // Starting from 5 coins, watching the title video and confirming leaves 35, so the video
        // pays 30.
        Assert.True(p.Shows("LblEgg: 35"));
        // Once paid, the video button is gone from the title.
        Assert.DoesNotContain("BtnTitleVideo:", p.Screen);
    }

    [Fact]
    public void StartCountsDownIntoARunWithTheBanner()
    {
        Play p = new Play();
        string _log = p.Do("tap BtnStart");
        List<string> _count = new List<string>();
        for (int i = 0; i < 100; i++)
        {
            // Records each distinct non-empty countdown label in the order it first appears; the
            // blank label between numbers is skipped.
            string _label = p.Screen.Split('\n').FirstOrDefault(l => l.StartsWith("LabelStartUp"));
            if (_label != null && _label != "LabelStartUp: " && !_count.Contains(_label)) _count.Add(_label);
            p.Do("wait 0.01");
        }
        Assert.Equal(new[] { "LabelStartUp: 3", "LabelStartUp: 2", "LabelStartUp: 1", "LabelStartUp: Go !" }, _count);
        Assert.True(p.Shows("BtnLeft: Left"));
        Assert.Contains("ads: banner bottom", _log);
    }

    [Fact]
    public void CheatRunRowsNeverCrumble()
    {
        Play p = new Play();
        p.Do("tap BtnCheat", "wait 3.2");
        p.Climb();
        p.Do("wait 10");
        // With the cheat run, ten idle seconds after a climb keep the game in play with no
        // continue popup, so the row under the player does not crumble.
        Assert.Equal(ConstentRes.UI_STATUS_GAME, Play.Game.myGameStatus);
        Assert.DoesNotContain("ContinuePopUp", p.Screen);
    }

    [Fact]
    public void ClimbRaisesTheLevelNearTheRecordUntilAMissingSideKills()
    {
        Play p = new Play(prefs: "RECORD=16");
        p.StartRun();
        // With a record of 16 the record marker is not drawn at level 0, but it is by level 12.
        Assert.DoesNotContain("RecLevel", p.Screen);
        for (int i = 0; i < 12; i++) p.Climb();
        Assert.True(p.Shows("LblLevel: 12"));
        Assert.Contains("RecLevel", p.Screen);
        Assert.True(Play.Game.myCoin > 0);
        // A fall from a side with no platform brings up the continue popup after half a second.
        p.Fall();
        p.Do("wait 0.5");
        Assert.True(p.Shows("ContinuePopUpContent: Watch a video to continue?"));
    }

    // The X of each platform that `show` prints at that height.
    static List<int> Sides(Play p, int y)
    {
        // Captures X from lines such as "platform(Clone): [block] red at (160, 480)" for y 480;
        // the tint part allows lowercase words only, so an rgb tint with digits never matches.
        return Regex.Matches(p.Screen, @"^platform\(Clone\): \[\w+\][ a-z]* at \((\d+), " + y + @"\)", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value)).ToList();
    }

    [Fact]
    public void ShowDrawsWhatTheCameraSeesAndAClimbByItWorks()
    {
        Play p = new Play();
        p.Do("wait 10");
        // Ten seconds on the title draw no platform at height 240, so rows exist only once a run
        // starts.
        Assert.Empty(Sides(p, 240));
        p.StartRun();
        // At level 0 the character stands at y 120, half a row above row 0, and every later check
        // uses y = 240 × level + 120.
        Assert.True(p.Shows("Character: [Character] at (160, 120)"));
        while (Play.Level < 5)
        {
            int _level = Play.Level;
            // Every row from the current one, or from 1 at level 0, up to four above must have a
            // platform on screen; at level 2 that is heights 480 through 1440.
            for (int row = Math.Max(1, _level); row <= _level + 4; row++) Assert.NotEmpty(Sides(p, 240 * row));
            // Picks the first platform X in the next row that has no Flower or FireBallTrigger
            // drawn 120 above it; at level 2 it looks at y 720 and checks for hazards at y 840.
            int _x = Sides(p, 240 * (_level + 1)).First(x => !Regex.IsMatch(p.Screen, @"(Flower|FireBallTrigger)\(Clone\): .* at \(" + x + ", " + (240 * (_level + 1) + 120) + @"\)"));
            // X 160 is the left side; up to three taps are allowed, as a block may take several
            // taps before the climb succeeds.
            for (int i = 0; i < 3 && Play.Level == _level; i++) p.Do(_x == 160 ? "tap BtnLeft" : "tap BtnRight");
            Assert.Equal(_level + 1, Play.Level);
            Assert.True(p.Shows("Character: [Character] at (" + _x + ", " + (240 * Play.Level + 120) + ")"));
        }
        p.Do("wait 3");
        // After three idle seconds at level 5 no row-5 platform remains at the character's X (y
        // 1320 = 240 × 5 + 120), so the platform under it crumbled and the continue popup follows.
        Assert.DoesNotContain(Sides(p, 240 * 5), x => p.Shows("Character: [Character] at (" + x + ", 1320)"));
        Assert.True(p.Shows("ContinuePopUpContent: Watch a video to continue?"));
    }

    [Fact]
    public void ContinueGoesOnFromASafeRowOnceARun()
    {
        Play p = new Play();
        p.StartRun();
        p.Climb();
        p.Fall();
        // Captured after the fall, so it names the row the continue resumes from.
        int _level = Play.Level;
        p.Do("wait 0.5", "tap BtnContinueOK", "wait 3.5");
        Assert.DoesNotContain("ContinuePopUp", p.Screen);
        // After continuing, both sides of that row are safe, so the player cannot fall again
        // straight away.
        Assert.Equal(ConstentRes.STATUS_SAFE, Play.Stage.getBlockStatus(_level, -1));
        Assert.Equal(ConstentRes.STATUS_SAFE, Play.Stage.getBlockStatus(_level, 1));
        p.Climb();
        // A second fall in the same run skips the continue popup and goes to game over, showing a
        // highest level above the first fall's.
        p.Fall();
        p.Do("wait 1");
        Assert.DoesNotContain("ContinuePopUp", p.Screen);
        Assert.True(p.Shows("LblGameOverLevel: " + Play.Game.myHighestLevel));
        Assert.True(Play.Game.myHighestLevel > _level);
    }

    [Fact]
    public void GameOverCountsCoinsPaysTheMovieOnceAndLeads()
    {
        Play p = new Play();
        p.StartRun();
        for (int i = 0; i < 3; i++) p.Climb();
        p.Fall();
        p.Do("wait 0.5", "tap BtnContinueCancel", "wait 1.5");
        int _coins = Play.Game.myCoin;
        int _level = Play.Game.myHighestLevel;
        // Three climbs before falling give a highest level of at least 3, which also becomes the
        // saved record and shows the new-record sprite.
        Assert.True(_level >= 3);
        Assert.True(p.Shows("LblGameOverLevel: " + _level));
        Assert.True(p.Shows("LblGameOverCoin: " + _coins));
        Assert.True(p.Shows("NewRec: [new record]"));
        Assert.Equal(_level, Play.Game.getRecordLevel());
        p.Do("tap BtnMovie", "wait 1");
        Assert.True(p.Shows("LblGameOverCoin: " + (_coins + ConstentRes.MOVIE_REWARD)));
        // The movie pays once; a second tap is refused.
        Assert.Contains("cannot tap BtnMovie", p.Do("tap BtnMovie"));
        p.Do("tap BtnRetry", "wait 0.5");
        Assert.True(p.Shows("LabelStartUp: 3"));
        p.Do("wait 3");
        p.Fall();
        // After the retried run's fall, cancelling and OK lead back to the title.
        p.Do("wait 0.5", "tap BtnContinueCancel", "wait 1.5", "tap BtnOK");
        Assert.True(p.Shows("BtnStart: Start"));
        Assert.Equal(ConstentRes.UI_STATUS_TITLE, Play.Game.myGameStatus);
    }

    [Fact]
    public void UpgradesPayTheirPriceUpToTheCapAndBoostStartsHigher()
    {
        Play p = new Play(coins: 355);
        p.StartRun();
        p.Fall();
        p.Do("wait 0.5", "tap BtnContinueCancel", "wait 1.5", "tap BtnUpgrade");
        int _coins = Play.Game.myCoin;
        // Buys the boost upgrade cap times from 355 coins; the coins fall by the sum of the boost
        // prices and the button then shows MAX and refuses taps.
        for (int i = 0; i < ConstentRes.LEVEL_BOOST_CAP; i++) p.Do("tap BtnLevelBoost");
        Assert.Equal(_coins - ConstentRes.COST_BOOST.Sum(), Play.Game.myCoin);
        Assert.True(p.Shows("BtnLevelBoostCost: MAX"));
        Assert.Contains("cannot tap BtnLevelBoost", p.Do("tap BtnLevelBoost"));
        // What is left is below the first time-upgrade price, so that upgrade is refused too.
        Assert.True(Play.Game.myCoin < ConstentRes.COST_TIME[0]);
        Assert.Contains("cannot tap BtnLevelTime", p.Do("tap BtnLevelTime"));
        p.Do("tap BtnUpgradeClose", "tap BtnRetry", "wait 1");
        // A retry after the boosts starts at cap × BOOST_LEVEL_EACH, and the bought level is saved
        // in prefs.
        Assert.Equal(ConstentRes.LEVEL_BOOST_CAP * ConstentRes.BOOST_LEVEL_EACH, Play.Level);
        Assert.Equal(ConstentRes.LEVEL_BOOST_CAP, PlayerPrefs.GetInt("BOOST_LEVEL"));
    }

    [Fact]
    public void SettingsSetVolumesLanguageModeAndOpenPages()
    {
        Play p = new Play();
        p.Do("tap BtnTitleOption", "wait 0.5", "slide SliderBGM 0.3", "slide SliderSFX 0.5");
        // The button sound plays at the SFX slider's 0.5, while the BGM slider's 0.3 lands in the
        // sound manager.
        Assert.Contains("sound Sound/sfx_btn 0.5", p.Do("tap BtnJalrito"));
        Assert.Equal(0.3f, InGameSoundManager.Instance.BGMVolume);
        Assert.True(p.Shows("BtnJalrito: Jalrito's Mode: ON"));
        Assert.True(Play.Game.myIsJalritoMode);
        // Choosing Japanese swaps sprites and label texts at once, both in settings and on the
        // title.
        p.Do("select LanguageList 日本語");
        Assert.True(p.Shows("SettingTitle: [setting_JP]"));
        Assert.True(p.Shows("TitleLogo: [title logo jp]"));
        Assert.True(p.Shows("BtnStart: スタート"));
        Assert.Contains("webview: open https://webview.example/redirect.html?platform=android&pages=credit", p.Do("tap BtnCredit", "wait 0.1"));
        // Escape closes the opened page and then the settings popup.
        Assert.Contains("webview: close", p.Do("key Escape", "wait 0.5"));
        Assert.DoesNotContain("SettingTitle", p.Screen);
        Assert.Contains("ads: test suite", p.Do("tap BtnTitleOption", "wait 0.5", "tap BtnGameCenter"));
    }

    [Fact]
    public void ShareHandsTheLocalizedTextToTheShareSheet()
    {
        Play p = new Play();
        string _log = p.Do("tap BtnShare", "wait 0.1");
        // The title share joins title, message and SHARE_URL with " | ", and logs its own
        // analytics event.
        Assert.Contains("share: Tower Climb | Can you climb higher than me? Jump up the tower! | " + ConstentRes.SHARE_URL, _log);
        Assert.Contains("analytics: SHARE_TITLE", _log);
        p.StartRun();
        p.Climb();
        p.Climb();
        p.Fall();
        p.Do("wait 0.5", "tap BtnContinueCancel", "wait 1.5");
        _log = p.Do("tap BtnShareGameOver", "wait 0.1");
        // After two climbs the game-over share names 2 floors and sends a screenshot file.
        Assert.Contains("I climbed 2 floors! Can you beat me?", _log);
        Assert.Contains("share_screenshot.png", _log);
        Assert.Contains("analytics: SHARE_GAMEOVER", _log);
    }

    [Fact]
    public void HelpPagesOpenAndPageOn()
    {
        Play p = new Play();
        p.StartRun();
        p.Do("tap BtnHelp", "wait 0.5");
        Assert.True(p.Shows("TutorialPage0: Tap left or right to jump up the tower."));
        p.Do("tap BtnTutorialNext");
        Assert.True(p.Shows("TutorialPage1: Platforms crumble a while after you land."));
        Assert.DoesNotContain("TutorialPage0", p.Screen);
        // Paging past the last page closes the help popup.
        for (int i = 0; i < 4; i++) p.Do("tap BtnTutorialNext");
        p.Do("wait 0.5");
        Assert.DoesNotContain("TutorialPopUp", p.Screen);
    }

    [Fact]
    public void FirstStartPlaysTheTutorialThroughTheUpgradeLesson()
    {
        Play p = new Play(tutorialPlayed: false);
        p.StartRun();
        Assert.True(p.Shows("LblTalk: Tap left or right to jump to the platform on that side."));
        Assert.True(p.Shows("TutPointer: [pointer]"));
        for (int i = 0; i < 3; i++) p.Climb();
        // After three climbs the tutorial talk turns to the blocking block.
        Assert.True(p.Shows("LblTalk: A block stands on the right: go left, or tap it until it breaks."));
        for (int i = 3; i < ConstentRes.TUT_NUM_LEVEL; i++) p.Climb();
        Assert.True(p.Shows("LblTalk: Now the platforms crumble. Climb as high as you can!"));
        // Past TUT_NUM_LEVEL the platforms crumble; four idle seconds lead to the continue popup,
        // which is cancelled to reach game over.
        p.Do("wait 4", "tap BtnContinueCancel", "wait 1.5");
        Assert.True(p.Shows("LblTalk: Coins buy upgrades. Tap Upgrade!"));
        Assert.True(p.Shows("GameOverTutCircle: [tutorial circle]"));
        // The upgrade lesson ends only after buying the time upgrade and closing, which then shows
        // the last help page and marks the tutorial as played.
        p.Do("tap BtnOK", "tap BtnRetry", "tap BtnUpgrade", "tap BtnUpgradeClose");
        Assert.True(p.Shows("UpgradeTutCircle: [tutorial circle]"));
        p.Do("tap BtnLevelTime", "tap BtnUpgradeClose", "wait 0.5");
        Assert.True(p.Shows("TutorialPage4: Spend coins on upgrades after each run."));
        p.Do("tap BtnTutorialNext", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("TUTORIAL_PLAYED"));
        Assert.False(Play.Game.myIsTutorialMode);
        p.Do("tap BtnOK");
        Assert.True(p.Shows("BtnStart: Start"));
    }

    [Fact]
    public void TutorialButtonRunCanBeSkipped()
    {
        Play p = new Play();
        // A tutorial started from its button can be skipped, returning to the title with tutorial
        // mode off.
        p.Do("tap BtnTutorial", "wait 3.2");
        Assert.True(Play.Game.myIsTutorialMode);
        p.Do("tap BtnSkip");
        Assert.True(p.Shows("BtnStart: Start"));
        Assert.False(Play.Game.myIsTutorialMode);
        Assert.DoesNotContain("TutPointer", p.Screen);
    }

    [Fact]
    public void BackKeyClosesPopupsFirstThenAsksToExit()
    {
        Play p = new Play();
        // The first Escape closes the open settings popup and shows no exit popup; only a second
        // Escape asks to quit.
        p.Do("tap BtnTitleOption", "wait 0.5", "key Escape", "wait 0.5");
        Assert.DoesNotContain("SettingTitle", p.Screen);
        Assert.DoesNotContain("ExitPopUp", p.Screen);
        p.Do("key Escape", "wait 0.5");
        Assert.True(p.Shows("ExitPopUpContent: Quit the game?"));
        Assert.Contains("Application.Quit", p.Do("tap BtnExitOK"));
        p.StartRun();
        p.Fall();
        // Escape on the upgrade screen returns to game over and leaves the stage drawn.
        p.Do("wait 0.5", "tap BtnContinueCancel", "wait 1.5", "tap BtnUpgrade", "key Escape", "wait 1");
        Assert.Equal(ConstentRes.UI_STATUS_GAMEOVER, Play.Game.myGameStatus);
        Assert.Contains("Character:", p.Screen);
    }

    [Fact]
    public void RateUsOpensTheStoreAndTheDeathGoesOn()
    {
        // A play count one short of RATE_US_PLAY makes this run's death show the rate popup before
        // the continue popup.
        Play p = new Play(prefs: "PLAY_COUNT=" + (ConstentRes.RATE_US_PLAY - 1));
        p.StartRun();
        p.Fall();
        p.Do("wait 0.5");
        Assert.True(p.Shows("RateUsPopUpContent: Pls rate this game!!"));
        Assert.Contains("OpenURL: " + ConstentRes.STORE_URL, p.Do("tap BtnRateUsOK", "wait 0.5"));
        Assert.True(p.Shows("ContinuePopUpContent: Watch a video to continue?"));
        p.Do("tap BtnContinueCancel", "wait 1.5", "tap BtnOK", "key Escape", "wait 0.5");
        Assert.True(p.Shows("ExitPopUpContent: Quit the game?"));
    }

    [Fact]
    public void AdsOffMakeNoAdCalls()
    {
        // With ENABLE_ADS=0 the fall leads straight to game over at level 0, with no continue
        // popup, no movie button and no log line from ads.
        Play p = new Play(settings: "ENABLE_ADS=0\nMIN_CLIENT_VERSION=1.0\nCONTENT_LIST=a\n");
        p.StartRun();
        p.Fall();
        p.Do("wait 1.5");
        Assert.True(p.Shows("LblGameOverLevel: 0"));
        Assert.DoesNotContain("BtnMovie", p.Screen);
        Assert.DoesNotContain(p.Log, l => l.StartsWith("ads:"));
    }

    [Fact]
    public void AdsOnShowTheBannerBackdropAndSpaceInterstitials()
    {
        Play p = new Play();
        AdsManager.Instance.showBanner();
        AdsManager.Instance.hideBanner();
        // Hiding the banner destroys it on a later frame, here within 0.1 s.
        Assert.Contains("ads: banner destroyed", p.Do("wait 0.1"));
        p.StartRun();
        // During a run the banner backdrop is 100 high.
        Assert.Equal(100, Engine.Find("BannerBGSprite").GetComponent<UISprite>().height);
        // An option opened right after the title interstitial shows no interstitial; one is shown
        // again after ten more seconds.
        Assert.DoesNotContain("ads: show interstitial", p.Do("tap BtnOption", "wait 0.5", "tap BtnSettingClose", "wait 0.5"));
        Assert.Contains("ads: show interstitial", p.Do("wait 10", "tap BtnOption"));
    }

    [Fact]
    public void DebugPartsSetTheOffsetAndDrawTheOverlay()
    {
        Play p = new Play();
        // The start itself sets this texture offset and draws both GUI labels.
        Assert.Contains("texture offset _MainTex (2.1, 0.5)", p.Log);
        Assert.True(p.Shows("GUI: 1234"));
        Assert.True(p.Shows("GUI: 2345"));
    }
}
