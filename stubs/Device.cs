// Stand-ins for the phone's own services: the share sheet and the web view. Not the device: each
// call is written to the log; a share is reported done on the next frame.
using System;
using UnityEngine;

public static class DeviceShare
{
    public static void Share(string caption, string text, string url, string imagePath, Action<bool> onDone)
    {
        Engine.Print("share: " + caption + " | " + text + " | " + url + (imagePath == null ? "" : " | " + imagePath));
        Engine.Later(() => onDone(true));
    }
}

public static class DeviceWebView
{
    public static void Open(string url) { Engine.Print("webview: open " + url); }
    public static void Close() { Engine.Print("webview: close"); }
}
