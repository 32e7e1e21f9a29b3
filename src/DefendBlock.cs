using UnityEngine;

/// <summary>
/// A block in the way: it does not kill, but it has to be hit down to 0 HP before its block can be
/// stepped on.
/// </summary>
public class DefendBlock : Obstacle {

    private int myHp = 1;

    public void setMaxHp(int hp) {
        myHp = hp;
    }

    public override bool isDeadly() {
        return false;
    }

    public void Hit(int dmg) {
        myHp -= dmg;
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_HIT, false);
        if(myHp <= 0) {
            myParentBlock.DestoryObs();
        }
    }
}
