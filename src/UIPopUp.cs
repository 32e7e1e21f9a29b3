/*
 * Base popup with OK and cancel buttons. By default OK plays a rewarded video and cancel ends the
 * game, and callers can replace either button's action. ShowPopUp and HidePopUp play animator
 * states, while OpenEvent and CloseEvent set myIsShowing and run the open and close callbacks.
 */
using UnityEngine;

public class UIPopUp : MonoBehaviour {
    private Animator myAnime;

    [SerializeField] protected BtnPopUpCallBack myOKCallBackClass;
    [SerializeField] protected BtnPopUpCallBack myCancelCallBackClass;

    [SerializeField] protected UILabel myTitle;
    [SerializeField] protected UILabel myContent;

    ConstentRes.MyCallBack myOpenCallBack;
    ConstentRes.MyCallBack myCloseCallBack;

    public bool myIsShowing;
    bool myIsButtonEnable;
    /// <summary>
    /// Must run before ShowPopUp or HidePopUp, which use the animator fetched here. The cancel
    /// button may be unassigned.
    /// </summary>
    public virtual void Init() {
        myAnime = gameObject.GetComponent<Animator>();
        myOKCallBackClass.setCallBack(()=> { ShowVideo(); });
        if (myCancelCallBackClass != null)
        {
            myCancelCallBackClass.setCallBack(() => { CancelCallBack(); });
        }
    }
    public void UpdateContent(string title ,string content)
    {
        if(myTitle != null)
        {
            myTitle.text = title;
        }
        if (myContent != null)
        {
            myContent.text = content;
        }
    }
    /// <summary>
    /// Does nothing while a video plays. Otherwise it makes GameOver the close callback, so
    /// GameOver runs when CloseEvent fires after the hide.
    /// </summary>
    public virtual void CancelCallBack()
    {
        if (AdsManager.Instance.isVideoShowing())
        { return; }
        setCloseEvent(Game.getInstance().GameOver);
        HidePopUp();
    }
    public virtual void ShowPopUp()
    {
       
        // Set here and again in OpenEvent.
        myIsShowing = true;
        gameObject.SetActive(true);
        myAnime.Play("UIPopUpClose");
    }
    /// <summary>
    /// Deactivates without animation. It does not call CloseEvent, so myIsShowing stays true.
    /// </summary>
    public virtual void HidePopUpNow()
    {
        if (!myIsShowing)
        {
            return;
        }
        myIsButtonEnable = false;
        gameObject.SetActive(false);
    }
    public  virtual void HidePopUp()
    {
        // Calls made while not showing are ignored.
        if (!myIsShowing)
        {
            return;
        }
        myIsButtonEnable = false;
        myAnime.Play("UIPopUpOpen");
    }
    /// <summary>
    /// Replaces the OK button action, not myOpenCallBack, which setOpenEvent sets.
    /// </summary>
    public void setOpenCallBack(ConstentRes.MyCallBack callBack)
    {
        myOKCallBackClass.setCallBack(callBack);
    }
    public void setCloseCallBack(ConstentRes.MyCallBack callBack)
    {
        myCancelCallBackClass.setCallBack(callBack);
    }
    public void setCloseEvent(ConstentRes.MyCallBack callBack)
    {
        myCloseCallBack = callBack;
    }
    public void setOpenEvent(ConstentRes.MyCallBack callBack)
    {
        myOpenCallBack = callBack;
    }
    public virtual void OpenEvent()
    {
        myIsShowing = true;
        myIsButtonEnable = true;
        if (myOpenCallBack == null)
        {
            return;
        }
        myOpenCallBack();
    }
    public virtual void CloseEvent()
    {
        myIsShowing = false;
        if (myCloseCallBack == null)
        {
            return;
        }
        myCloseCallBack();
    }

    public void ShowVideo()
    {
        AdsManager.Instance.showVideo();
    }
}
