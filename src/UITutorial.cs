using UnityEngine;

/// <summary>
/// The help pages: OK turns the page and closes after the last one, cancel closes. Closing after
/// the upgrade lesson (page 4) ends the tutorial.
/// </summary>
public class UITutorial : UIPopUp
{
    [SerializeField] GameObject[] myPages;
    int myIndex = 0;

    public override void Init()
    {
        base.Init();
        setOpenCallBack(NextPage);
        setCloseCallBack(HidePopUp);
        setCloseEvent(() =>
        {
            if (Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP_END)
            {
                Game.getInstance().EndTutorial();
            }
        });
    }

    public override void ShowPopUp()
    {
        ShowPopUpWithIndex(0);
    }

    public void ShowPopUpWithIndex(int index)
    {
        myIndex = index;
        ShowPage();
        base.ShowPopUp();
    }

    void NextPage()
    {
        if (myIndex + 1 >= myPages.Length)
        {
            HidePopUp();
            return;
        }
        myIndex++;
        ShowPage();
    }

    void ShowPage()
    {
        for (int i = 0; i < myPages.Length; ++i)
        {
            myPages[i].SetActive(i == myIndex);
        }
    }
}
