/*
 * Opens the upgrade popup, plays the button sound and hides the game-over screen's tutorial
 * circle.
 */
using UnityEngine;

public class BtnUpgradeCallBack : MonoBehaviour
{

    void OnClick()
    {
        Debug.Log("Upgrade Clicked.");
        UIManager.getInstance().ShowUpgradePopup(true);
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);

        UIManager.getInstance().ShowGameOverTutCircle(false);

    }
}
