using UnityEngine;

/// <summary>
/// The climber. A tap jumps one row up to that side through StageManager: a defend block there is
/// hit instead, a missing side or a deadly obstacle kills, and the block under it kills once it
/// breaks.
/// </summary>
public class Chararacter : MonoBehaviour {

    static Chararacter _instance = null;
    // Rows kept generated ahead of the character, so the record marker finds its row.
    const int NUM_AHEAD = 15;

    private int myLevel = 0;
    private int myDir = -1;
    private bool myIsAlive = false;

    public static Chararacter getInstance() {
        return _instance;
    }

    void Awake() {
        _instance = this;
        UpdatePos();
    }

    public int getMyLevel() {
        return myLevel;
    }

    // Stands the character on that row's side, alive.
    public void Revive(int level, int dir) {
        myLevel = level;
        myDir = dir;
        myIsAlive = true;
        UpdatePos();
    }

    public void LeftAction() {
        Jump(-1);
    }

    public void RightAction() {
        Jump(1);
    }

    void Jump(int dir) {
        Game _game = Game.getInstance();
        if(!myIsAlive || _game.myGameStatus != ConstentRes.UI_STATUS_GAME || _game.myIsPause || _game.myGameStartCount > 0) {
            return;
        }
        StageManager _stage = StageManager.getInstance();
        int _next = myLevel + 1;
        while(_stage.getNumLevel() < _next + NUM_AHEAD) {
            _stage.GenBlock();
        }
        if(_stage.CheckisAbleToStepWithLevel(_next, dir) && _stage.getObsClass(_next, dir) is DefendBlock) {
            _stage.HitDefendBlock(_next, dir, 1);
            return;
        }
        myLevel = _next;
        myDir = dir;
        UpdatePos();
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_JUMP, false);
        if(!_stage.CheckisAbleToStepWithLevel(_next, dir) || _stage.getBlockStatus(_next, dir) != ConstentRes.STATUS_SAFE) {
            Die();
            return;
        }
        _stage.getLevelBlock(_next, dir).GetComponent<Block>().StartToBreak();
        _stage.DestoryLevel(_next - 1);
        _game.UpdateLevel(_next);
    }

    void Update() {
        Game _game = Game.getInstance();
        if(!myIsAlive || _game.myGameStatus != ConstentRes.UI_STATUS_GAME || _game.myIsPause) {
            return;
        }
        // The start row (mySafeLevel) is the ground or a boost's head start and never breaks.
        StageManager _stage = StageManager.getInstance();
        if(myLevel > _stage.mySafeLevel && _stage.getBlockStatus(myLevel, myDir) != ConstentRes.STATUS_SAFE) {
            Die();
        }
    }

    /// <summary>
    /// Asks for a rating once, whose popup calls Die again; then offers the continue popup once a
    /// run while a video is ready, else the game is over.
    /// </summary>
    public void Die() {
        myIsAlive = false;
        Game _game = Game.getInstance();
        if(_game.CheckRateUs()) {
            UIManager.getInstance().ShowRateUsPopUp();
            return;
        }
        if(!_game.myIsContinued && AdsManager.Instance.isVideoAvailable()) {
            _game.myIsContinued = true;
            UIManager.getInstance().ShowContinuePopUp();
            return;
        }
        _game.GameOver();
    }

    void UpdatePos() {
        transform.localPosition = new Vector3(Util.myReferenceWidth / 2 + myDir * 200, (myLevel - 1) * 240f + 180f + ConstentRes.BASE_TOWER_HEIGHT - 120f, -0.2f);
    }
}
