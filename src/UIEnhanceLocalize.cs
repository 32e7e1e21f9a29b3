using UnityEngine;

/// <summary>
/// Puts the localised text of its key into its UILabel when enabled, and again when the language
/// changes.
/// </summary>
public class UIEnhanceLocalize : MonoBehaviour
{
    public string key;
    string myLang;

    void OnEnable()
    {
        Localize();
    }

    void Update()
    {
        if (myLang != LanguageManager.Instance.mySelectedLang)
        {
            Localize();
        }
    }

    void Localize()
    {
        myLang = LanguageManager.Instance.mySelectedLang;
        GetComponent<UILabel>().text = EnhanceLocalization.Get(key);
    }
}
