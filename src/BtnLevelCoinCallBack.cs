/*
 * Buys one coin level for coins: if below the cap and affordable, it deducts the cost, raises the
 * level, refreshes the upgrade popup and saves.
 */
using UnityEngine;

public class BtnLevelCoinCallBack : MonoBehaviour
{

    void OnClick()
    {
        // COST_COIN is indexed by the current level, so it needs at least LEVEL_COIN_CAP entries;
        // at the cap a click does nothing, not even a sound.
        if (Game.getInstance().myCoinLevel < ConstentRes.LEVEL_COIN_CAP)
        {
            int cost = ConstentRes.COST_COIN[Game.getInstance().myCoinLevel];

            if (Game.getInstance().myCoin >= cost)
            {
                Game.getInstance().UseCoin(cost);
                Game.getInstance().myCoinLevel++;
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
