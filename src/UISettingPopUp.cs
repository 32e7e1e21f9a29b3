/*
 * Settings panel driven by an animator integer "Status", 1 for shown and 0 for hidden. Showing it
 * copies the current volumes into the sliders and refreshes the language list and title sprite.
 * HideEvent runs the hide callback only during gameplay.
 */
using UnityEngine;

public class UISettingPopUp : MonoBehaviour {
    Animator myAnim;
    [SerializeField] UISlider myBGMSlider;
    [SerializeField] UISlider mySFXSlider;
    [SerializeField] UISprite myTitleSprite;
    [SerializeField] UIPopupList myPopUpList;
    ConstentRes.MyCallBack myCallBack;

    public bool myIsShowing = false;

    public void Init()
    {
        myAnim = GetComponent<Animator>();
    }
    /// <summary>
    /// Volumes are loaded and the sliders forced to redraw before the panel becomes visible.
    /// </summary>
    public void Show()
    {
        UpdateVal();
        gameObject.SetActive(true);
        myAnim.SetInteger("Status", 1);
        UpdateLanguage();
        myIsShowing = true;
    }
    public void Hide()
    {
        if (!myIsShowing)
        {
            return;
        }
        myAnim.SetInteger("Status", 0);
        myIsShowing = false;
    }
    public void setHideCallBack(ConstentRes.MyCallBack callback)
    {
        myCallBack = callback;
    }
    /// <summary>
    /// Calls myCallBack without a null check, so setHideCallBack must have run before this fires
    /// during gameplay.
    /// </summary>
    private void HideEvent()
    {
        if (Game.getInstance().myGameStatus == ConstentRes.UI_STATUS_GAME)
        {
            myCallBack();
        }
    }
    void UpdateVal()
    {
        myBGMSlider.value = InGameSoundManager.Instance.BGMVolume;
        mySFXSlider.value = InGameSoundManager.Instance.SFXVolume;
        myBGMSlider.ForceUpdate();
        mySFXSlider.ForceUpdate();
    }

    public void UpdateLanguage()
    {
        // Language codes other than "jap" and "hant" show English.
        string langText = "English";
        if (LanguageManager.Instance.mySelectedLang.CompareTo("jap") == 0)
        {
            langText = "日本語";
        }
        else if (LanguageManager.Instance.mySelectedLang.CompareTo("hant") == 0)
        {
            langText = "繁體中文";
        }
        // Passing true to Set fires the list's change notification when the value changes.
        myPopUpList.Set(langText, true);

        if (LanguageManager.Instance.mySelectedLang.CompareTo("jap") == 0)
        {
            myTitleSprite.spriteName = "setting_JP";
        }
        else if (LanguageManager.Instance.mySelectedLang.CompareTo("hant") == 0)
        {
            myTitleSprite.spriteName = "setting_TC";
        }
        else
        {
            myTitleSprite.spriteName = "setting";
        }
    }
}
