/*
 * Starts a game from the title, calling TutorialMode with false, showing the in-game skip button
 * and hiding the banner ad.
 */
using UnityEngine;

public class UITutorialCallBack : MonoBehaviour
{

    void OnClick()
    {
        ConstentRes.CHEAT_LEVEL = false;

        UIManager.getInstance().ShowTitle(false);
        Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_GAME;
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_TITLEBTN, false);
        Game.getInstance().TutorialMode(false);
        UIManager.getInstance().SetShowInGameSkip(true);
        AdsManager.Instance.hideBanner();
    }
}
