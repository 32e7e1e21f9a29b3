/*
 * xUnit tests that drive the game through the Play harness: StartRun begins a run, Do plays
 * scripted taps, waits and keys and returns the log lines it produced, and Shows and Screen check
 * the visible text. Tests read state through Play's static Stage, Game, Level, LeftBlock and
 * Breaks, so each one builds a fresh Play first. One test flips the static ConstentRes.CHEAT_LEVEL
 * and sets it back before it ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: the stage's rows, a block's timer and statuses, the jump, the
/// upgrades, the version check, the settings pause and the popups' events.
/// </summary>
public class RuleTests
{
    [Fact]
    public void TutorialRowsFollowTheTableWithoutTimers()
    {
        Play p = new Play(tutorialPlayed: false);
        p.StartRun();
        // Expected myDir for tutorial levels 1 to 10; the checks below show 0 means both steps, 1
        // right only and -1 left only, so level 5 (-1) has a left step and no right step.
        int[] _table = { 0, 0, 0, 0, -1, 1, -1, 1, 0, 1 };
        for (int level = 1; level <= 10; level++)
        {
            Level _row = Play.Stage.getLevel(level);
            Assert.Equal(_table[level - 1], _row.myDir);
            Assert.Equal(_row.myDir != 1, _row.isLeftStepON());
            Assert.Equal(_row.myDir != -1, _row.isRightStepON());
        }
        // Level 4's obstacle at index 1 must be a DefendBlock.
        Assert.IsType<DefendBlock>(Play.Stage.getObsClass(4, 1));
        Assert.Equal(3, Play.LeftBlock(7).getObsType());
        Assert.Equal(ConstentRes.STATUS_DIE, Play.Stage.getBlockStatus(9, 1));
        // No tutorial row may start a break timer, whatever the row holds.
        Assert.DoesNotContain(Enumerable.Range(1, 10), l => Play.Breaks(Play.LeftBlock(l)));
    }

    [Fact]
    public void SafeRowsNearTheStartHaveNoObstaclesOneSidedRowsTakeEitherSideAndCheatRowsNeverBreak()
    {
        // BOOST_LEVEL=2 starts the run at level 20, as the next assertion shows.
        Play p = new Play(prefs: "BOOST_LEVEL=2");
        p.StartRun();
        Assert.Equal(20, Play.Level);
        for (int level = 21; level < 24; level++)
        {
            Level _safe = Play.Stage.getLevel(level);
            // Takes the block on the side that has a step, so one-sided rows are read correctly.
            Block _block = _safe.myDir == 1 ? _safe.myRightBlockClass : _safe.myLeftBlockClass;
            Assert.Equal("platform_1_4", _block.GetComponent<SpriteRenderer>().sprite.name);
            Assert.False(Play.Breaks(_block));
        }
        Level _row = Play.Stage.getLevel(25);
        // Row 25, past the safe rows, must already break.
        Assert.True(Play.Breaks(_row.myDir == 1 ? _row.myRightBlockClass : _row.myLeftBlockClass));
        // Opening and closing settings first shows the stage can still be reset afterwards.
        p.Do("tap BtnOption", "wait 0.5", "tap BtnSettingClose", "wait 0.5");
        // CHEAT_LEVEL is static, so it is cleared again below before other tests can see it.
        ConstentRes.CHEAT_LEVEL = true;
        Play.Stage.Reset(0);
        Assert.DoesNotContain(Enumerable.Range(1, 10), l => Play.Breaks(Play.LeftBlock(l)) || Play.Breaks(Play.Stage.getLevel(l).myRightBlockClass));
        ConstentRes.CHEAT_LEVEL = false;
        int _twoSided = 0;
        // Rows are random, so ten resets of the same start are sampled and at least one two-sided
        // row must turn up.
        for (int n = 0; n < 10; n++)
        {
            Play.Stage.Reset(20);
            foreach (Level _lv in Enumerable.Range(21, 3).Select(Play.Stage.getLevel).Where(l => l.myDir == 0))
            {
                _twoSided++;
                // A two-sided safe row must have both obstacle types summing to zero.
                Assert.Equal(0, _lv.myLeftBlockClass.getObsType() + _lv.myRightBlockClass.getObsType());
            }
        }
        Assert.NotEqual(0, _twoSided);
        // Deep in the stage, left-only rows (-1) must appear within ten rows.
        Play.Stage.Reset(150);
        Assert.Contains(-1, Enumerable.Range(151, 10).Select(l => Play.Stage.getLevel(l).myDir));
    }

    [Fact]
    public void BlockTimerStatusesAndObstacles()
    {
        Play p = new Play();
        p.StartRun();
        Block _block = Play.LeftBlock(8);
        _block.setBlockActive(true);
        // A one-second timer: 0.6 s later the block is still safe, after 1.2 s in total it is
        // destroyed and falling.
        _block.setTimer(1f);
        _block.StartToBreak();
        _block.Process(0.6f);
        Assert.Equal(ConstentRes.STATUS_SAFE, _block.getStatus());
        _block.Process(0.6f);
        Assert.True(_block.getIsDestory());
        Assert.Equal(ConstentRes.STATUS_FALL, _block.getStatus());
        _block.setBlockActive(true);
        // A negative timer never breaks the block, even after 100 seconds.
        _block.setTimer(-1f);
        _block.Process(100f);
        Assert.Equal(ConstentRes.STATUS_SAFE, _block.getStatus());
        // Obstacle type 1 makes the block deadly to land on.
        _block.GenObstacle(1);
        Assert.Equal(ConstentRes.STATUS_DIE, _block.getStatus());
        // Obstacle type 4 takes two hits: the first leaves the DefendBlock in place, the second
        // removes it.
        _block.GenObstacle(4);
        _block.HitDefendBlock(1);
        Assert.IsType<DefendBlock>(_block.myObstacleClass);
        _block.HitDefendBlock(1);
        Assert.Null(_block.myObstacleClass);
        _block.setTimer(2f);
        // With obstacle 3 a two-second timer runs out between 0.49 and 1.01 seconds.
        _block.GenObstacle(3);
        _block.Process(0.49f);
        Assert.False(_block.getIsDestory());
        _block.Process(0.52f);
        Assert.True(_block.getIsDestory());
    }

    [Fact]
    public void JumpHitsADefendBlockDiesOnAFlowerAndOnABrokenBlock()
    {
        Play p = new Play();
        p.StartRun();
        Play.LeftBlock(1).setBlockActive(true);
        Play.LeftBlock(2).setBlockActive(true);
        // With obstacle 2 on block 1 the first tap does not climb; the second one does.
        Play.LeftBlock(1).GenObstacle(2);
        p.Do("tap BtnLeft");
        Assert.Equal(0, Play.Level);
        p.Do("tap BtnLeft");
        Assert.Equal(1, Play.Level);
        // Landing on obstacle 1 kills the player and brings up the continue offer.
        Play.LeftBlock(2).GenObstacle(1);
        p.Do("tap BtnLeft", "wait 0.5");
        Assert.True(p.Shows("ContinuePopUpContent: Watch a video to continue?"));
        // After the video and a 3.5 s wait the run goes on and three climbs still work.
        p.Do("tap BtnContinueOK", "wait 3.5");
        for (int i = 0; i < 3; i++) p.Climb();
        Assert.Equal(ConstentRes.UI_STATUS_GAME, Play.Game.myGameStatus);
        // Standing past the first time step lets the block break, ending the game.
        p.Do("wait " + (ConstentRes.LIST_TIME_STEP[0] + 0.2f));
        Assert.Equal(ConstentRes.UI_STATUS_GAMEOVER, Play.Game.myGameStatus);
    }

    [Fact]
    public void UpgradeButtonsShowTheirOwnLevelAndPriceAndEnableOnlyWhatCanBeBought()
    {
        // Each cost table holds one price per level below the cap, so COST_X[level] is the price
        // of the next level and a capped level has no entry.
        Assert.Equal(ConstentRes.LEVEL_BOOST_CAP, ConstentRes.COST_BOOST.Length);
        Assert.Equal(ConstentRes.LEVEL_COIN_CAP, ConstentRes.COST_COIN.Length);
        Assert.Equal(ConstentRes.LEVEL_DROP_CAP, ConstentRes.COST_DROP.Length);
        Assert.Equal(ConstentRes.LEVEL_TIME_CAP, ConstentRes.COST_TIME.Length);
        Play p = new Play(coins: 40, prefs: "COIN_LEVEL=1,DROP_LEVEL=2,TIME_LEVEL=5");
        p.StartRun();
        p.Fall();
        // Falls, declines to continue, then opens the upgrade screen from game over.
        p.Do("wait 0.5", "tap BtnContinueCancel", "wait 1.5", "tap BtnUpgrade");
        Assert.True(p.Shows("BtnLevelBoostLevel: Lv.0") && p.Shows("BtnLevelBoostCost: " + ConstentRes.COST_BOOST[0]));
        Assert.True(p.Shows("BtnLevelBoostDesc: Start higher up") && p.Shows("BtnLevelTimeDesc: Platforms hold longer"));
        Assert.True(p.Shows("BtnLevelCoinLevel: Lv.1") && p.Shows("BtnLevelCoinCost: " + ConstentRes.COST_COIN[1]));
        Assert.True(p.Shows("BtnLevelDropLevel: Lv.2") && p.Shows("BtnLevelDropCost: " + ConstentRes.COST_DROP[2]));
        // TIME_LEVEL=5 is at the cap, so its price shows MAX.
        Assert.True(p.Shows("BtnLevelTimeLevel: Lv.5") && p.Shows("BtnLevelTimeCost: MAX"));
        int _coins = Play.Game.myCoin;
        // Drop and time are disabled with these coins and levels; coin is the one that can be
        // bought.
        Assert.Contains("cannot tap BtnLevelDrop", p.Do("tap BtnLevelDrop"));
        Assert.Contains("cannot tap BtnLevelTime", p.Do("tap BtnLevelTime"));
        p.Do("tap BtnLevelCoin");
        // Buying coin at Lv.1 charges COST_COIN[1] and raises it to Lv.2.
        Assert.Equal(_coins - ConstentRes.COST_COIN[1], Play.Game.myCoin);
        Assert.True(p.Shows("BtnLevelCoinLevel: Lv.2"));
    }

    [Fact]
    public void UpgradesChangeTimeCoinValueAndDropRate()
    {
        Play p = new Play(prefs: "TIME_LEVEL=5,COIN_LEVEL=5");
        p.StartRun();
        for (int i = 0; i < 10; i++) p.Climb();
        // Waiting past the first time step without falling shows the time upgrade lengthens the
        // hold.
        p.Do("wait " + (ConstentRes.LIST_TIME_STEP[0] + 0.5f));
        Assert.Equal(ConstentRes.UI_STATUS_GAME, Play.Game.myGameStatus);
        Assert.True(Play.Game.myCoin > 0);
        // At coin level 5 each coin is worth 1 + 5 = 6, so the total is a multiple of 6.
        Assert.Equal(0, Play.Game.myCoin % (1 + 5));
        CoinManager.getInstance().Init(0);
        // A thousand draws give about 20% drops at base and about 25% after one raise; the ranges
        // leave room for chance.
        int _base = Enumerable.Range(0, 1000).Count(i => CoinManager.getInstance().isDrop());
        CoinManager.getInstance().AddDropRate();
        int _raised = Enumerable.Range(0, 1000).Count(i => CoinManager.getInstance().isDrop());
        Assert.InRange(_base, 150, 250);
        Assert.InRange(_raised, 200, 300);
    }

    [Fact]
    public void AnOlderClientStaysOnTheForceUpdatePopUp()
    {
        // The downloaded settings ask for a higher minimum client version; load is false so no run
        // is started.
        Play p = new Play(settings: "ENABLE_ADS=1\nMIN_CLIENT_VERSION=1.2.0\nCONTENT_LIST=a\n", load: false);
        p.Do("wait 3");
        // Game is never created while the update popup blocks the way.
        Assert.True(Play.Game == null);
        Assert.True(p.Shows("ForceUpdatePopUpContent: A new version is out. Please update."));
        // Tapping update opens the store link.
        Assert.Contains("OpenURL: " + ConstentRes.STORE_URL, p.Do("tap BtnUpdateOK"));
    }

    [Fact]
    public void SettingsPauseARunAndResumeItOnClose()
    {
        Play p = new Play();
        // Settings tapped during the start transition are ignored.
        p.Do("tap BtnStart", "wait 1", "tap BtnOption", "wait 0.3");
        Assert.DoesNotContain("SettingTitle", p.Screen);
        p.Do("wait 2.2");
        p.Climb();
        // While paused, five seconds pass and both step taps do nothing: the level stays 1.
        p.Do("tap BtnOption", "wait 5", "tap BtnLeft", "tap BtnRight");
        Assert.True(Play.Game.myIsPause);
        Assert.Equal(1, Play.Level);
        p.Do("tap BtnSettingClose", "wait 0.5");
        Assert.False(Play.Game.myIsPause);
        Assert.Equal(ConstentRes.UI_STATUS_GAME, Play.Game.myGameStatus);
        p.Climb();
    }

    [Fact]
    public void PopUpsCloseOnTheirCloseEventAndTheExitPopUpAtOnce()
    {
        Play p = new Play();
        p.StartRun();
        p.Fall();
        // The continue popup closes over a short animation, so it is still shown 0.3 s later only.
        p.Do("wait 0.5", "tap BtnContinueCancel");
        Assert.True(UIManager.getInstance().isContinueShow());
        Assert.False(UIManager.getInstance().isGameOverDisplay());
        p.Do("wait 0.3");
        Assert.False(UIManager.getInstance().isContinueShow());
        p.Do("wait 0.5");
        Assert.True(UIManager.getInstance().isGameOverDisplay());
        // The exit popup closes at once on cancel.
        p.Do("tap BtnOK", "key Escape", "wait 0.5", "tap BtnExitCancel");
        Assert.False(UIManager.getInstance().isExitPopUpShow());
        // The title video popup, unlike exit, stays up briefly after cancel.
        p.Do("tap BtnTitleVideo", "wait 0.5", "tap BtnTitleVideoCancel");
        Assert.True(UIManager.getInstance().isOtherPopUpShowing());
        p.Do("wait 0.5");
        Assert.False(UIManager.getInstance().isOtherPopUpShowing());
        Assert.DoesNotContain("PopUp", p.Screen);
    }
}
