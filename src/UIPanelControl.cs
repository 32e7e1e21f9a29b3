/*
 * Plays open and close animations on the background panel and passes their completion to callbacks
 * that UIManager sets. SetOpened and SetClosed run those callbacks.
 */
using UnityEngine;

public class UIPanelControl : MonoBehaviour {
    Animator myAnimator;
    public bool myIsBGON;

    ConstentRes.MyCallBack myCallBack;
    ConstentRes.MyCallBack myCloseCallBack;
    
    public void Init()
    {
        myAnimator = GetComponent<Animator>();
        myIsBGON = true;
    }
    public void SetStatus(int status)
    {
        // Set true at the start of either animation. Only SetOpened clears it.
        myIsBGON = true;
        if (status == ConstentRes.UI_BG_CLOSE)
        {
            myAnimator.Play("UI_Close");
        }
        else
        {
            myAnimator.Play("UI_Open");
        }
    }
    public void SetOpened()
    {
        myIsBGON = false;
        if (myCallBack != null)
        {
            myCallBack();
        }
    }
    public void SetClosed()
    {
        if (myCloseCallBack != null)
        {
            myCloseCallBack();
        }
    }

    public void SetOpenedCallBack(ConstentRes.MyCallBack callBack)
    {
        myCallBack = callBack;
    }

    public void SetClosedCallBack(ConstentRes.MyCallBack callBack)
    {
        myCloseCallBack = callBack;
    }
}
