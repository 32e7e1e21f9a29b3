/*
 * Ends tutorial mode and returns to the title, hiding the in-game UI, tutorial talk, game-over
 * panel and tutorial pointer.
 */
using UnityEngine;

public class BtnSkipCallBack : MonoBehaviour {


    void OnClick()
    {
        Game.getInstance().myIsTutorialMode = false;
        UIManager.getInstance().ShowGameUI(false);
        UIManager.getInstance().ShowTutorialTalk(false);
        UIManager.getInstance().HideGameOver();
        UIManager.getInstance().SetUIBgCloseCallBack(null);
        UIManager.getInstance().ShowTitle(true);
        UIManager.getInstance().ShowTutPointer(false);

    }
}
