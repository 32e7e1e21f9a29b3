/*
 * A generic popup button that runs the callback given to setCallBack, if any, then plays the
 * button sound.
 */
using UnityEngine;

public class BtnPopUpCallBack : MonoBehaviour
{

    private ConstentRes.MyCallBack myCallBack;

    void OnClick()
    {
        // With no callback set, a click only plays the sound.
        if (myCallBack != null)
        {
            myCallBack();
        }


        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
    }

    public void setCallBack(ConstentRes.MyCallBack callBack)
    {
        myCallBack = callBack;
    }
}
