/*
 * Each click flips the game's Jalrito mode flag and rewrites the attached label to show the new
 * state.
 */
using UnityEngine;

public class BtnJalritoCallBack : MonoBehaviour
{

    [SerializeField]
    private UILabel myLbl_Jalrito;
    void OnClick()
    {
        // The label is set in the same branch as the flag, so the two stay in step.
        if (Game.getInstance().myIsJalritoMode)
        {
            Game.getInstance().myIsJalritoMode = false;
            myLbl_Jalrito.text = "Jalrito's\nMode:\nOFF";
        }
        else
        {
            Game.getInstance().myIsJalritoMode = true;
            myLbl_Jalrito.text = "Jalrito's\nMode:\nON";     
        }

        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);

    }
}
