/*
 * Opens the tutorial screen through the UI manager when clicked.
 */
using UnityEngine;

public class BtnHelpCallBack : MonoBehaviour
{

    void OnClick()
    {
        UIManager.getInstance().ShowTutorial();
    }
}
