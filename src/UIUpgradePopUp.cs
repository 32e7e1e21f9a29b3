/*
 * Show localizes the four names, shows the popup and fills each slot from Game's levels and coins.
 * It also points the tutorial at this popup when the tutorial is at its level-up step.
 * UpdateContent can be called again for one slot after a purchase to refresh its price and touch
 * state.
 */
using UnityEngine;

/// <summary>
/// The upgrade popup: four UILevelButtons, slots 1 to 4 (boost, coin, drop, time), each with its
/// level, description and price, touchable only while affordable and under its cap.
/// </summary>
public class UIUpgradePopUp : MonoBehaviour
{
    [SerializeField] UILevelButton[] myLevelButtons;
    [SerializeField] GameObject myTutCircle;

    public bool myIsShowing = false;

    private string[] myLst_NameKey = { "txt_boost", "txt_coin", "txt_drop", "txt_time" };

    public void Init()
    {
        for (int i = 0; i < myLevelButtons.Length; ++i)
        {
            // Button i is paired with name key i, so the array must hold no more than four
            // buttons.
            myLevelButtons[i].Init(EnhanceLocalization.Get(myLst_NameKey[i]));
        }
    }

    public void Show()
    {
        // Init runs on every Show, so the names follow a language change.
        Init();
        gameObject.SetActive(true);
        myIsShowing = true;
        for (int i = 1; i < 5; ++i)
        {
            UpdateContent(i);
        }
        if (Game.getInstance().myIsTutorialMode && Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP)
        {
            UIManager.getInstance().ShowUpgradeTutCircle();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        myIsShowing = false;
        ShowTutCircle(false);
    }

    public void UpdateContent(int slot)
    {
        Game _game = Game.getInstance();
        // Defaults to the time values, so slot 4, or any number other than 1 to 3, shows time.
        int _level = _game.myTimeLevel;
        int _cap = ConstentRes.LEVEL_TIME_CAP;
        int[] _cost = ConstentRes.COST_TIME;
        if (slot == 1)
        {
            _level = _game.myBoostLevel;
            _cap = ConstentRes.LEVEL_BOOST_CAP;
            _cost = ConstentRes.COST_BOOST;
        }
        else if (slot == 2)
        {
            _level = _game.myCoinLevel;
            _cap = ConstentRes.LEVEL_COIN_CAP;
            _cost = ConstentRes.COST_COIN;
        }
        else if (slot == 3)
        {
            _level = _game.myDropRateLevel;
            _cap = ConstentRes.LEVEL_DROP_CAP;
            _cost = ConstentRes.COST_DROP;
        }
        bool _isMax = _level >= _cap;
        UILevelButton _button = myLevelButtons[slot - 1];
        // The price is indexed by the current level. With the coin level at 3, the button shows
        // "Lv.3" and the price COST_COIN[3]. At the cap it shows "MAX" without reading the array.
        _button.UpdateContent("Lv." + _level, EnhanceLocalization.Get(myLst_NameKey[slot - 1] + "_desc"), _isMax ? "MAX" : _cost[_level] + "");
        // The && stops before the array is read at the cap, so a cost array only needs entries for
        // levels below its cap.
        _button.SetTouchEnable(!_isMax && _game.myCoin >= _cost[_level]);
    }

    public void ShowTutCircle(bool flag)
    {
        myTutCircle.SetActive(flag);
    }
}
