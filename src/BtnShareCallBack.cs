/*
 * Shares a localized title and message with the share URL, and logs an analytics event when the
 * share manager reports success.
 */
using UnityEngine;
using Firebase.Analytics;

public class BtnShareCallBack : MonoBehaviour {

	void OnClick () {

        string capText     = EnhanceLocalization.Get("txt_shareTitle");
        string messageText = EnhanceLocalization.Get("txt_shareMsgInTitle");

        // The success callback is set before ShareText is called.
        ShareManager.Instance.setShareSucessCallBack(() =>
        {
            FirebaseAnalytics.LogEvent("SHARE_TITLE");
        });

        ShareManager.Instance.ShareText(messageText, ConstentRes.SHARE_URL, capText);


        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
	}
}
