/*
 * Closes the upgrade popup, which stays open in tutorial mode until the step reaches
 * TUT_LEVELUP_END.
 */
using UnityEngine;

public class BtnUpgradeCloseCallBack : MonoBehaviour
{

    void OnClick()
    {
        if (Game.getInstance().myIsTutorialMode && Game.getInstance().myTutorialStep < ConstentRes.TUT_LEVELUP_END)
        {
            return;
        }

        UIManager.getInstance().ShowUpgradePopup(false);
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);

        // Closing at exactly that step goes on to tutorial index 4.
        if(Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP_END)
        {
            UIManager.getInstance().ShowTutorialWithIndex(4);
        }
    }

}
