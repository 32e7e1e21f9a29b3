/*
 * Buys one time level for coins: if below the cap and affordable, it deducts the cost, raises the
 * level, refreshes the upgrade popup and saves.
 */
using UnityEngine;

public class BtnLevelTimeCallBack : MonoBehaviour
{

    void OnClick()
    {
        // COST_TIME is indexed by the current level, so it needs at least LEVEL_TIME_CAP entries;
        // at the cap a click does nothing, not even a sound.
        if (Game.getInstance().myTimeLevel < ConstentRes.LEVEL_TIME_CAP)
        {
            int cost = ConstentRes.COST_TIME[Game.getInstance().myTimeLevel];

            if (Game.getInstance().myCoin >= cost)
            {
                Game.getInstance().UseCoin(cost);
                Game.getInstance().myTimeLevel++;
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
