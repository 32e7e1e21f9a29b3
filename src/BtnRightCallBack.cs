/*
 * Passes a click to the character's right action and plays the button sound.
 */
using UnityEngine;

public class BtnRightCallBack : MonoBehaviour
{

    void OnClick()
    {
        Chararacter.getInstance().RightAction();
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
    }
}
