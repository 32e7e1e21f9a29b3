/*
 * Shares a screenshot from the game-over screen with a localized message naming the highest level,
 * and logs an analytics event on success.
 */
using UnityEngine;
using Firebase.Analytics;

public class BtnShareGameOverCallBack : MonoBehaviour
{

    void OnClick()
    {
        // Blocked at the tutorial's level-up step.
        if (Game.getInstance().myIsTutorialMode && Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP)
        {
            return;
        }

        string capText = EnhanceLocalization.Get("txt_shareTitle");
        string messageText = EnhanceLocalization.Get("txt_shareMsgInGame");
        // The @n placeholder becomes the highest level, so with level 12 the text "reached @n"
        // reads "reached 12".
        messageText = messageText.Replace("@n", ""+Game.getInstance().myHighestLevel);

        ShareManager.Instance.setShareSucessCallBack(() =>
        {
            FirebaseAnalytics.LogEvent("SHARE_GAMEOVER");
        });

        ShareManager.Instance.ShareScreenshotWithText(messageText, ConstentRes.SHARE_URL, capText);

        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
    }
}
