/*
 * Starts a normal game from the title screen with the cheat flag cleared, and sends players who
 * have not played the tutorial into tutorial mode.
 */
using UnityEngine;


public class BtnGameStartCallBack : MonoBehaviour {

    void OnClick()
    {
        ConstentRes.CHEAT_LEVEL = false;

        UIManager.getInstance().ShowTitle(false);
        Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_GAME;
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_TITLEBTN, false);

        bool isTutorialPlayed = Game.getInstance().myIsTutorialPlayed;

        UIManager.getInstance().SetShowInGameSkip(false);
        // A player who has not played the tutorial gets tutorial mode with no banner ad, and
        // everyone else gets the banner during play.
        if (!isTutorialPlayed)
        {
            Game.getInstance().TutorialMode(true);
            UIManager.getInstance().SetShowInGameSkip(false);
            AdsManager.Instance.hideBanner();
        }else
        {
            AdsManager.Instance.showBanner();
        }
    }
}
