/*
 * Updates the countdown label on every frame from myGameStartCount: whole numbers with a tick
 * sound at each change, then "Go !" with its sound at 0.3 or below.
 */
using UnityEngine;

public class LabelStartUp : MonoBehaviour
{

    private UILabel mylbl;
    /// <summary>
    /// This is the last number shown, so the tick sound plays only when the shown number changes.
    /// </summary>
    private int preInt = 0;

    private bool myIsPlaySound = false;
    // Use this for initialization
    void Start()
    {
        mylbl = this.GetComponent<UILabel>();
	
    }

    // Update is called once per frame
    void Update()
    {

        if (Game.getInstance().myGameStartCount > 0.3f)
        {           
                        
            // The count is shown truncated plus one, so 2.4 displays 3 and 0.5 displays 1.
            mylbl.text = (int)(Game.getInstance().myGameStartCount + 1) + "";

            if (preInt != (int)(Game.getInstance().myGameStartCount + 1))
            {
                InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_CD, false);
                preInt = (int)(Game.getInstance().myGameStartCount + 1);
            }

            // Cleared while counting, so the next countdown can play the Go sound again.
            myIsPlaySound = false;

        }
        else
        {
            mylbl.text = "Go !";

            if(!myIsPlaySound)
            {
                InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_GO, false);
                myIsPlaySound = true;
            }

            if (preInt !=  (int)(Game.getInstance().myGameStartCount + 1))
            {
                InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_GO, false);
                preInt = (int)(Game.getInstance().myGameStartCount + 1);
            }
        }
    }
}
