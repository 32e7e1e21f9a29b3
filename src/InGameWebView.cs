using UnityEngine;

/// <summary>
/// Opens its Url in the device's web view; DestroyView closes it.
/// </summary>
public class InGameWebView : MonoBehaviour
{
    public string Url;

    void Start()
    {
        DeviceWebView.Open(Url);
    }

    public void DestroyView()
    {
        DeviceWebView.Close();
        Destroy(gameObject);
    }
}
