/*
 * Opens the ads manager's debug screen on click and plays the button sound.
 */
using UnityEngine;

public class BtnGameCenterCallBack : MonoBehaviour {

	void OnClick () {
        AdsManager.Instance.showDebugScreen();
        InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
	}
}
