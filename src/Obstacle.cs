using UnityEngine;

/// <summary>
/// An obstacle standing on a block (the flower and the fireball trigger): landing beside it kills.
/// </summary>
public class Obstacle : MonoBehaviour {

    protected Block myParentBlock;

    public void SetParentBlock(Block block) {
        myParentBlock = block;
    }

    public virtual bool isDeadly() {
        return gameObject.activeSelf;
    }
}
