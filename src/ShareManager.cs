using UnityEngine;

/// <summary>
/// Hands a text, an address and a caption (and a screenshot) to the device's share sheet; a done
/// share runs the success callback.
/// </summary>
public class ShareManager : GenericSingletonClass<ShareManager>
{
    ConstentRes.MyCallBack myCallBack;

    public void setShareSucessCallBack(ConstentRes.MyCallBack callback)
    {
        myCallBack = callback;
    }

    public void ShareText(string msg, string url, string caption)
    {
        DeviceShare.Share(caption, msg, url, null, OnShared);
    }

    public void ShareScreenshotWithText(string msg, string url, string caption)
    {
        string _path = System.IO.Path.Combine(Application.persistentDataPath, "share_screenshot.png");
        ScreenCapture.CaptureScreenshot(_path);
        DeviceShare.Share(caption, msg, url, _path, OnShared);
    }

    void OnShared(bool success)
    {
        if (success && myCallBack != null)
        {
            myCallBack();
        }
    }
}
