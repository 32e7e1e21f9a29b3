/*
 * Shows the left and right markers at the record level; each one appears only if its block there
 * is not destroyed and dir allows that side.
 */
using UnityEngine;

public class RecLevel : MonoBehaviour {

    [SerializeField]
    private GameObject myLbl_L;
    [SerializeField]
    private GameObject myLbl_R;

    public void ShowRecLevel(int dir)
    {
        // Both are hidden first, so a marker that fails its checks stays off.
        myLbl_L.SetActive(false);
        myLbl_R.SetActive(false);

        int recLv = Game.getInstance().getRecordLevel();
        Block myBlockL = StageManager.getInstance().getLevelBlock(recLv, -1).GetComponent<Block>();
        Block myBlockR = StageManager.getInstance().getLevelBlock(recLv, +1).GetComponent<Block>();

        if (!myBlockL.getIsDestory())
        {
            // A dir of -1 allows only the left marker, 1 only the right, and 0 both; any other
            // value shows neither.
            if (dir == -1 || dir == 0)
            {
                myLbl_L.SetActive(true);
            }
        }

        if (!myBlockR.getIsDestory())
        {
            if (dir == 1 || dir == 0)
            {
                myLbl_R.SetActive(true);
            }
        }

        
    }
}
