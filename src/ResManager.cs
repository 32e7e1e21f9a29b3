/*
 * Lazily created single instance that loads each prefab path once and returns the cached object
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Caches the prefabs loaded from Resources by their path.
/// </summary>
public class ResManager {

    private static ResManager _instance = null;
    private Dictionary<string, GameObject> myLst_Res = new Dictionary<string, GameObject>();

    public static ResManager getInstance() {
        if(_instance == null) {
            _instance = new ResManager();
        }
        return _instance;
    }

    public void LoadRes(string path) {
        if(!myLst_Res.ContainsKey(path)) {
            // The "as" cast gives null for a missing or non-GameObject asset, and that null stays
            // cached.
            myLst_Res[path] = Resources.Load(path) as GameObject;
        }
    }

    public GameObject getRef(string path) {
        LoadRes(path);
        return myLst_Res[path];
    }
}
