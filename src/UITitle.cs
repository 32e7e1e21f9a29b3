using UnityEngine;

/// <summary>
/// Title layer: the logo, the coin count and the title video button. Hiding it, which the start
/// buttons do, runs the callback that Game sets.
/// </summary>
public class UITitle : UILayer
{
    [SerializeField] UILabel myLbl_Egg;
    [SerializeField] BtnPopUpCallBack myBtnVideo;
    [SerializeField] UISprite myLogo;

    ConstentRes.MyCallBack myCallBack;

    protected override void Init()
    {
        myBtnVideo.setCallBack(() => { UIManager.getInstance().ShowTitleVideoPopUp(); });
    }

    public void setCallBack(ConstentRes.MyCallBack callback)
    {
        myCallBack = callback;
    }

    // The video button shows while a video is ready.
    public override void Show()
    {
        base.Show();
        myBtnVideo.gameObject.SetActive(AdsManager.Instance.isVideoAvailable());
        UpdateLanguge();
    }

    public override void Hide()
    {
        base.Hide();
        myCallBack();
    }

    public void UpdateLanguge()
    {
        if (LanguageManager.Instance.mySelectedLang.CompareTo("jap") == 0)
        {
            myLogo.spriteName = "title logo jp";
        }
        else if (LanguageManager.Instance.mySelectedLang.CompareTo("hant") == 0)
        {
            myLogo.spriteName = "title logo tc";
        }
        else
        {
            myLogo.spriteName = "title logo";
        }
    }

    public void HideVideoBtn()
    {
        myBtnVideo.gameObject.SetActive(false);
    }

    public void SetNumEgg(int coin)
    {
        myLbl_Egg.text = coin + "";
    }
}
