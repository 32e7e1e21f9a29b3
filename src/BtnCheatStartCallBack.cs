/*
 * Starts play with the cheat level flag on, hides the title, sets the in-game status and plays the
 * title button sound.
 */
using UnityEngine;

public class BtnCheatStartCallBack : MonoBehaviour
{

    void OnClick()
    {
        
       ConstentRes.CHEAT_LEVEL = true;
       Debug.Log("Cheat_Enable");

       UIManager.getInstance().ShowTitle(false);
       Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_GAME;
       InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_TITLEBTN, false);
    }
}
