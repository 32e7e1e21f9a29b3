/*
 * Buys one boost level for coins: if below the cap and affordable, it deducts the cost, raises the
 * level, refreshes the upgrade popup and saves.
 */
using UnityEngine;

public class BtnLevelBoostCallBack : MonoBehaviour
{

    void OnClick()
    {

        // COST_BOOST is indexed by the current level, so it needs at least LEVEL_BOOST_CAP
        // entries; at the cap a click does nothing, not even a sound.
        if (Game.getInstance().myBoostLevel < ConstentRes.LEVEL_BOOST_CAP)
        {
            int cost = ConstentRes.COST_BOOST[Game.getInstance().myBoostLevel];

            if (Game.getInstance().myCoin >= cost)
            {
                Game.getInstance().UseCoin(cost);
                Game.getInstance().myBoostLevel++;
                UIManager.getInstance().UpdateUpgradePopup(ConstentRes.SKILL_ALL);
                Game.getInstance().SaveGame();
                InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_SKILLUP, false);
            }
            else
            {
                InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
            }
        }

    }
}
