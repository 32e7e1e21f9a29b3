/*
 * Closes the settings popup and plays the button sound.
 */
using UnityEngine;

public class BtnSettingCloseCallBack : MonoBehaviour
{

    void OnClick()
    {
        UIManager.getInstance().ShowSettingPopUp(false);
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
    }
}
