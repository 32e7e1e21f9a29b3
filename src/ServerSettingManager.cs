/*
 * Init starts a coroutine that fetches setting.txt. The coroutine parses its lines into the
 * dictionary, sets the received flag, starts the ads and runs the callback. A failed download only
 * logs, so the flag stays false and neither the ads nor the callback ever run. A callback must be
 * set before the download ends to be called.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads the settings file (KEY=VALUE lines) from ConstentRes.SERVER_URL; once it has arrived,
/// the ads start and the download callback runs.
/// </summary>
public class ServerSettingManager : GenericSingletonClass<ServerSettingManager>
{
    Dictionary<string, string> mySetting = new Dictionary<string, string>();
    ConstentRes.MyCallBack myCallBack;
    bool myIsReceive = false;

    public Dictionary<string, string> Setting { get { return mySetting; } }

    public void Init()
    {
        StartCoroutine(Download());
    }

    IEnumerator Download()
    {
        UnityWebRequest _request = UnityWebRequest.Get(ConstentRes.SERVER_URL + "setting.txt");
        yield return _request.SendWebRequest();
        if (_request.error != null)
        {
            Debug.Log("Setting download failed: " + _request.error);
            yield break;
        }
        foreach (string _line in _request.downloadHandler.text.Split('\n'))
        {
            // Lines without '=' or starting with it are skipped. The value is everything after the
            // first '=', so "A=b=c" stores "b=c" under A. Trim removes the '\r' of Windows line
            // ends, and a later duplicate key overwrites an earlier one.
            int _at = _line.IndexOf('=');
            if (_at > 0)
            {
                mySetting[_line.Substring(0, _at).Trim()] = _line.Substring(_at + 1).Trim();
            }
        }
        myIsReceive = true;
        AdsManager.Instance.Init();
        if (myCallBack != null)
        {
            myCallBack();
        }
    }

    public void setDownloadedCallBack(ConstentRes.MyCallBack callback)
    {
        myCallBack = callback;
    }

    public bool IsReceiveSetting()
    {
        return myIsReceive;
    }
}
