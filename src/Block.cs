using UnityEngine;

/// <summary>
/// A platform of the tower (on the platform prefab). Once stepped on it counts its timer down and
/// breaks at zero; a timer of -1 never breaks. It may carry one obstacle.
/// </summary>
public class Block : MonoBehaviour {

    public int myLevel = 0;
    public Obstacle myObstacleClass = null;

    private SpriteRenderer mySprite;
    private int myType = 0;
    private int myObsType = 0;
    private float myTimer = -1.0f;
    private bool myIsBreaking = false;
    private bool myIsDestory = false;

    public void Init() {
        mySprite = GetComponent<SpriteRenderer>();
        myTimer = -1.0f;
        myIsBreaking = false;
        myIsDestory = false;
    }

    public void setBlockActive(bool flag) {
        myIsDestory = false;
        gameObject.SetActive(flag);
    }

    public void setType(int type, Sprite tex) {
        myType = type;
        mySprite.sprite = tex;
    }

    public int getType() {
        return myType;
    }

    public void setTimer(float time) {
        myTimer = time;
    }

    public void StartToBreak() {
        myIsBreaking = true;
    }

    public bool getIsDestory() {
        return myIsDestory;
    }

    public int getStatus() {
        if(!gameObject.activeSelf || myIsDestory) {
            return ConstentRes.STATUS_FALL;
        }
        if(myObstacleClass != null && myObstacleClass.isDeadly()) {
            return ConstentRes.STATUS_DIE;
        }
        return ConstentRes.STATUS_SAFE;
    }

    public void SetColor(Color color) {
        mySprite.color = color;
    }

    // Obstacle types: 1 flower, 2 and 4 defend blocks of 1 and 2 hits, 3 red block, 5 fireball trigger
    public void GenObstacle(int type) {
        RemoveObstacle();
        myObsType = type;
        string _res = "Prefab/Flower";
        switch(type) {
        case 2:
            _res = "Prefab/DefendBlock";
            break;
        case 3:
            // A red block crumbles in 0.5 to 1.0 seconds, unless its row has no timer (safe rows,
            // cheat and tutorial).
            if(myTimer >= 0) {
                setTimer(Random.Range(5, 11) / 10.0f);
            }
            SetColor(Color.red);
            return;
        case 4:
            _res = "Prefab/DefendBlock_Lv2";
            break;
        case 5:
            _res = "Prefab/FireBallTrigger";
            break;
        }
        GameObject _obj = GameObject.Instantiate(ResManager.getInstance().getRef(_res));
        _obj.transform.parent = transform;
        _obj.transform.localPosition = new Vector3(0, 120, 0);
        _obj.transform.localScale = new Vector3(1, 1, 1);
        myObstacleClass = _obj.GetComponent<Obstacle>();
        myObstacleClass.SetParentBlock(this);
        DefendBlock _defend = myObstacleClass as DefendBlock;
        if(_defend != null) {
            _defend.setMaxHp(type == 4 ? 2 : 1);
        }
    }

    public int getObsType() {
        return myObsType;
    }

    // An attack destroys the obstacle.
    public void HitObstacle() {
        DestoryObs();
    }

    public void HitDefendBlock(int dmg) {
        DefendBlock _defend = myObstacleClass as DefendBlock;
        if(_defend != null) {
            _defend.Hit(dmg);
        }
    }

    public void ActivateObs(int dir) {
        if(myObstacleClass != null) {
            myObstacleClass.gameObject.SetActive(true);
        }
    }

    public void RemoveObstacle() {
        if(myObstacleClass != null) {
            Destroy(myObstacleClass.gameObject);
        }
        myObstacleClass = null;
        myObsType = 0;
        SetColor(Color.white);
    }

    // Destroys the obstacle with an explosion where it stood.
    public void DestoryObs() {
        if(myObstacleClass != null) {
            GameObject _eff = GameObject.Instantiate(ResManager.getInstance().getRef("Prefab/Explode"));
            _eff.transform.parent = transform;
            _eff.transform.localPosition = new Vector3(0, 120, 0);
        }
        RemoveObstacle();
    }

    public void Process(float dt) {
        if(!myIsBreaking || myIsDestory || myTimer < 0) {
            return;
        }
        myTimer -= dt;
        if(myTimer <= 0) {
            myIsDestory = true;
            gameObject.SetActive(false);
        }
    }
}
