/*
 * Opens the credits page in the in-app web view when the button is clicked.
 */
using UnityEngine;

public class BtnCreditCallBack : MonoBehaviour 
{

    void OnClick()
    {
        string url = "https://webview.example/redirect.html?platform=android&pages=credit";
        UIManager.getInstance().ShowWebview(url);
    }
}
