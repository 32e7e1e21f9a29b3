/*
 * Defines an abstract load operation that returns a typed asset, and a reference-counted wrapper
 * for a loaded AssetBundle. The wrapper's OnUnload releases the bundle and then raises its unload
 * event.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace AssetBundles {
    public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
    {
        public abstract T GetAsset<T>() where T : UnityEngine.Object;
    }

    public class LoadedAssetBundle
    {
        public AssetBundle m_AssetBundle;
        public int m_ReferencedCount;
        internal event Action unload;

        public LoadedAssetBundle(AssetBundle assetBundle)
        {
            m_AssetBundle = assetBundle;
            m_ReferencedCount = 1;
        }

        internal void OnUnload()
        {
            // Unload(false) frees the bundle but leaves assets already loaded from it alive.
            m_AssetBundle.Unload(false);
            if (unload != null)
            {
                unload();
            }
        }
    }
}
