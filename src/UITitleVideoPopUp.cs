using UnityEngine;

/// <summary>
/// Offers a rewarded video on the title: OK plays it, and the finished video pays MOVIE_REWARD
/// coins and hides the title's video button.
/// </summary>
public class UITitleVideoPopUp : UIPopUp
{
    public override void Init()
    {
        base.Init();
        setOpenCallBack(PlayVideo);
        setCloseCallBack(HidePopUp);
    }

    void PlayVideo()
    {
        AdsManager.Instance.setVideorewardCallBack(() =>
        {
            Game.getInstance().AddCoin(ConstentRes.MOVIE_REWARD);
            Game.getInstance().SaveGame();
            UIManager.getInstance().HideTitleVideoBtn();
            HidePopUp();
        });
        ShowVideo();
    }
}
