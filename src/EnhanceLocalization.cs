using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The localised texts: Resources/Localization.txt, one key a line with its English, Japanese and
/// traditional Chinese text, tab separated.
/// </summary>
public class EnhanceLocalization
{
    static Dictionary<string, string[]> myTable = null;

    public static string Get(string key)
    {
        if (myTable == null)
        {
            myTable = new Dictionary<string, string[]>();
            foreach (string _line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
            {
                string[] _row = _line.TrimEnd('\r').Split('\t');
                if (_row.Length == 4)
                {
                    myTable[_row[0]] = _row;
                }
            }
        }
        string[] _text;
        if (!myTable.TryGetValue(key, out _text))
        {
            return key;
        }
        string _lang = LanguageManager.Instance.mySelectedLang;
        int _column = _lang == "jap" ? 2 : _lang == "hant" ? 3 : 1;
        return _text[_column].Replace("\\n", "\n");
    }
}
