/*
 * Exit confirmation popup: OK quits the application, and cancel hides it unless a video is
 * showing. Unlike UIPopUp, HidePopUp clears myIsShowing at once. Its setOpenCallBack and
 * setCloseCallBack set the open and close events rather than button actions.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPopUpExit : MonoBehaviour {
    private Animator myAnime;

    [SerializeField] private BtnPopUpCallBack myOKCallBackClass;
    [SerializeField] private BtnPopUpCallBack myCancelCallBackClass;

    [SerializeField] private UILabel myTitle;
    [SerializeField] private UILabel myContent;

    ConstentRes.MyCallBack myOpenCallBack;
    ConstentRes.MyCallBack myCloseCallBack;

    public bool myIsShowing;
    private bool myIsButtonEnable;
    public void Init() {
        myAnime = gameObject.GetComponent<Animator>();
        myOKCallBackClass.setCallBack(() => { Application.Quit(); });
        myCancelCallBackClass.setCallBack(()=> { CancelCallBack(); });
    }
    public void UpdateContent(string title, string content)
    {
        if (myTitle != null)
        {
            myTitle.text = title;
        }
        if (myContent != null)
        {
            myContent.text = content;
        }
    }
    private void CancelCallBack()
    {
        if (AdsManager.Instance.isVideoShowing())
        { return; }
        HidePopUp();
    }
    /// <summary>
    /// Marks the popup as showing and plays the animation. UIManager.ShowExitPopUp activates the
    /// GameObject first.
    /// </summary>
    public void ShowPopUp()
    {
        
        myAnime.Play("UIPopUpClose");
        myIsShowing = true;
    }
    public void HidePopUp()
    {
        if (!myIsShowing)
        {
            return;
        }
        myIsButtonEnable = false;
        myAnime.Play("UIPopUpOpen");
        myIsShowing = false;
    }
    public void setOpenCallBack(ConstentRes.MyCallBack callBack)
    {
        myOpenCallBack = callBack;
    }
    public void setCloseCallBack(ConstentRes.MyCallBack callBack)
    {
        myCloseCallBack = callBack;
    }
    /// <summary>
    /// The open callback runs before the flags change. With no callback set, the flags are left
    /// untouched.
    /// </summary>
    public void OpenEvent()
    {
        if (myOpenCallBack == null)
        {
            return;
        }
        myOpenCallBack();
        myIsShowing = true;
        myIsButtonEnable = true;
    }
    /// <summary>
    /// With no close callback set, myIsShowing is not cleared here.
    /// </summary>
    public void CloseEvent()
    {
        if (myCloseCallBack == null)
        {
            return;
        }
        
        myCloseCallBack();
        myIsShowing = false;
    }
}
