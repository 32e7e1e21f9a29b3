namespace AssetBundles {
    /// <summary>
    /// Base of the operations that load from an asset bundle.
    /// </summary>
    public abstract class AssetBundleLoadOperation
    {
    }
}
