/*
 * Passes a click to the character's left action and plays the button sound.
 */
using UnityEngine;

public class BtnLeftCallBack : MonoBehaviour
{

    void OnClick()
    {
        Chararacter.getInstance().LeftAction();
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
    }

}
