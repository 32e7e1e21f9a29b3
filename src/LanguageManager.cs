using UnityEngine;

/// <summary>
/// The chosen language ("jap", "hant", else English), kept in PlayerPrefs.
/// </summary>
public class LanguageManager : GenericSingletonClass<LanguageManager>
{
    public string mySelectedLang = "en";

    public void Init()
    {
        mySelectedLang = PlayerPrefs.GetString("LANGUAGE", "en");
    }

    // Takes an item of the settings' language list.
    public void setLanguage(string itemName)
    {
        if (itemName == "日本語")
        {
            mySelectedLang = "jap";
        }
        else if (itemName == "繁體中文")
        {
            mySelectedLang = "hant";
        }
        else
        {
            mySelectedLang = "en";
        }
        PlayerPrefs.SetString("LANGUAGE", mySelectedLang);
    }
}
