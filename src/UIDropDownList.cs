/*
 * Sets the chosen language on the language manager, then asks the UI manager to update for it.
 */
using UnityEngine;

public class UIDropDownList : MonoBehaviour
{

    public void OnSelectionChange(string selectedItemName)
    {

        LanguageManager.Instance.setLanguage(selectedItemName);


        UIManager.getInstance().UpdateLanguage();
    }

}
