using UnityEngine;

/// <summary>
/// The chance, in percent, that a step drops a coin; each drop upgrade raises it.
/// </summary>
public class CoinManager {

    private static CoinManager _instance = null;
    private int myDropRate = ConstentRes.COIN_DROP_BASE;

    public static CoinManager getInstance() {
        if(_instance == null) {
            _instance = new CoinManager();
        }
        return _instance;
    }

    // Starts from the saved drop level.
    public void Init(int dropLevel) {
        myDropRate = ConstentRes.COIN_DROP_BASE + dropLevel * ConstentRes.COIN_DROP_EACH;
    }

    public void AddDropRate() {
        myDropRate += ConstentRes.COIN_DROP_EACH;
    }

    public bool isDrop() {
        return Random.Range(0, 100) < myDropRate;
    }
}
