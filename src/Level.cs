using UnityEngine;

/// <summary>
/// One row of the tower: a left and a right block. myDir is -1 when only the left one is there, 1
/// for only the right, 0 (or -2 on safe rows) for both.
/// </summary>
public class Level {

    public int myDir = 0;
    public GameObject myLeftBlock;
    public GameObject myRightBlock;
    public Block myLeftBlockClass;
    public Block myRightBlockClass;

    public Level(GameObject left, GameObject right) {
        myLeftBlock = left;
        myRightBlock = right;
        myLeftBlockClass = left.GetComponent<Block>();
        myRightBlockClass = right.GetComponent<Block>();
    }

    public bool isLeftStepON() {
        return myLeftBlock.activeSelf && !myLeftBlockClass.getIsDestory();
    }

    public bool isRightStepON() {
        return myRightBlock.activeSelf && !myRightBlockClass.getIsDestory();
    }

    // The only block of a one-sided row, else either one.
    public Block getRandomBlock() {
        if(myDir == -1) {
            return myLeftBlockClass;
        }
        if(myDir == 1) {
            return myRightBlockClass;
        }
        return Random.Range(0, 2) == 0 ? myLeftBlockClass : myRightBlockClass;
    }

    public void Destory() {
        Object.Destroy(myLeftBlock);
        Object.Destroy(myRightBlock);
    }

    public void Process(float dt) {
        myLeftBlockClass.Process(dt);
        myRightBlockClass.Process(dt);
    }
}
