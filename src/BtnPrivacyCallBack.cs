/*
 * Opens the privacy policy page in the in-app web view on click.
 */
using UnityEngine;

public class BtnPrivacyCallBack : MonoBehaviour
{
    void OnClick()
    {

        string url = "https://webview.example/redirect.html?platform=android&pages=privacy";
        UIManager.getInstance().ShowWebview(url);
    }
}
