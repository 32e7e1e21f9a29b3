/*
 * Opens the settings popup, shows an interstitial ad and logs an analytics event with the device
 * identifier.
 */
using UnityEngine;
using Firebase.Analytics;

public class BtnOptionCallBack : MonoBehaviour {


    void OnClick()
    {

        // Ignored while the start countdown is above zero or while the tutorial is running.
        if (Game.getInstance().myGameStartCount > 0)
        {
            return;
        }

        if (Game.getInstance().myIsTutorialMode)
        {
            return;
        }

        UIManager.getInstance().ShowSettingPopUp(true);

		Game.getInstance().ShowIntertitial_Other ();
        FirebaseAnalytics.LogEvent("INTERSTITIAL_OPTION_COUNT","UDID",SystemInfo.deviceUniqueIdentifier);
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
    }

	
}
