/*
 * Buys one drop rate level for coins, raising both the coin manager's drop rate and the stored
 * level, then refreshes the popup and saves.
 */
using UnityEngine;

public class BtnLevelDropCallBack : MonoBehaviour {

    void OnClick()
    {

        // COST_DROP is indexed by the current level, so it needs at least LEVEL_DROP_CAP entries;
        // at the cap a click does nothing at all.
        if (Game.getInstance().myDropRateLevel < ConstentRes.LEVEL_DROP_CAP)
        {
            int cost = ConstentRes.COST_DROP[Game.getInstance().myDropRateLevel];

            if (Game.getInstance().myCoin >= cost)
            {
                Game.getInstance().UseCoin(cost);
                CoinManager.getInstance().AddDropRate();
                Game.getInstance().myDropRateLevel++;
                UIManager.getInstance().UpdateUpgradePopup(ConstentRes.SKILL_ALL);
                Game.getInstance().SaveGame();
                InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_SKILLUP, false);
            }
            else
            {
                // Too few coins only plays the plain button sound.
                InGameSoundManager.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
            }
        }

    }
}
