/*
 * Restarts play by resetting the game and opening the UI background, except at the tutorial's
 * level-up step.
 */
using UnityEngine;

public class BtnRetryCallBack : MonoBehaviour
{

    void OnClick()
    {
        if (Game.getInstance().myIsTutorialMode && Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP)
        {
            return;
        }


        Game.getInstance().Reset();
        UIManager.getInstance().UIBgOpen();
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
    }
}
