/*
 * Leaves the game-over screen for the title and clears the background close callback.
 */
using UnityEngine;

public class BtnOKCallBack : MonoBehaviour
{

    void OnClick()
    {
        // Blocked at the tutorial's level-up step.
        if (Game.getInstance().myIsTutorialMode && Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP)
        {
            return;
        }

        UIManager.getInstance().HideGameOver();
        UIManager.getInstance().SetUIBgCloseCallBack(null);
        UIManager.getInstance().ShowTitle(true);
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
    }
}
