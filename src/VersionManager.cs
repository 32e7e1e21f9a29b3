/*
 * Reads CONTENT_LIST from the downloaded settings and fetches each listed bundle in turn, counting
 * downloads so that the loading screen can show progress. It also compares the client's version
 * with MIN_CLIENT_VERSION. Both require the settings to have arrived first.
 */
using UnityEngine;
using UnityEngine.Networking;
using AssetBundles;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads the content that the settings list (CONTENT_LIST) and checks the client's version
/// against the settings' MIN_CLIENT_VERSION.
/// </summary>
public class VersionManager : GenericSingletonClass<VersionManager>
{
    int myNeededCount = -1;
    int myDownloadedCount = 0;
    bool myIsFinish = false;
    Dictionary<string, LoadedAssetBundle> myLst_Bundle = new Dictionary<string, LoadedAssetBundle>();

    public IEnumerator initAssetbundle()
    {
        // Names are split on commas and trimmed, so "a, b" gives "a" and "b". A missing
        // CONTENT_LIST key throws KeyNotFoundException.
        string[] _names = ServerSettingManager.Instance.Setting["CONTENT_LIST"].Split(',');
        myNeededCount = _names.Length;
        foreach (string _name in _names)
        {
            UnityWebRequest _request = UnityWebRequest.Get(ConstentRes.SERVER_URL + "content/" + _name.Trim());
            yield return _request.SendWebRequest();
            myLst_Bundle[_name.Trim()] = new LoadedAssetBundle(AssetBundle.LoadFromMemory(_request.downloadHandler.data));
            // Counts one download per name, so progress is downloaded out of needed.
            myDownloadedCount++;
        }
        myIsFinish = true;
    }

    public bool FinishCheckAssetBundle()
    {
        return myIsFinish;
    }

    // -1 until the settings have said how much content there is.
    public int getNeededDownloadCount()
    {
        return myNeededCount;
    }

    public int getDownloadedCount()
    {
        return myDownloadedCount;
    }

    public bool checkClientVersion()
    {
        string _min;
        if (!ServerSettingManager.Instance.Setting.TryGetValue("MIN_CLIENT_VERSION", out _min))
        {
            // Without a minimum version in the settings, every client passes.
            return true;
        }
        // System.Version compares component by component as numbers, so "1.10" is newer than
        // "1.9". Both strings must parse as versions.
        return new System.Version(Application.version) >= new System.Version(_min);
    }

    public void OpenStore()
    {
        Application.OpenURL(ConstentRes.STORE_URL);
    }
}
