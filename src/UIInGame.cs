/*
 * Turns the in-game option, help and skip buttons on or off; help stays hidden during the tutorial
 * whatever SetUION is given.
 */
using UnityEngine;

public class UIInGame : MonoBehaviour
{


    [SerializeField]
    private GameObject myBtn_Skip;

    [SerializeField]
    private GameObject myBtn_Option;

    [SerializeField]
    private GameObject myBtn_Help;

    public void SetUION(bool isON)
    {
        myBtn_Option.SetActive(isON);

        if (Game.getInstance().myIsTutorialMode)
        {
            myBtn_Help.SetActive(false);
        }
        else
        {
            myBtn_Help.SetActive(isON);
        }
    }


    public void ShowSkipButton(bool flag)
    {
        myBtn_Skip.SetActive(flag);
    }

}
