using UnityEngine;

/// <summary>
/// The camera, centred on the stage's width: on the title it rises on its own, which makes
/// StageManager add rows; in a run it keeps the character FOLLOW_OFFSET below the view's centre.
/// </summary>
public class CamControl : MonoBehaviour {

    static CamControl _instance = null;
    const float TITLE_SPEED = 120f;
    const float FOLLOW_OFFSET = 400f;

    public static CamControl getInstance() {
        return _instance;
    }

    void Awake() {
        _instance = this;
    }

    public void Reset() {
        transform.localPosition = new Vector3(Util.myReferenceWidth / 2, 0, 0);
    }

    void Update() {
        if(Game.getInstance().myGameStatus == ConstentRes.UI_STATUS_TITLE) {
            transform.localPosition += new Vector3(0, TITLE_SPEED * Time.deltaTime, 0);
            return;
        }
        float _y = Chararacter.getInstance().transform.localPosition.y + FOLLOW_OFFSET;
        transform.localPosition = new Vector3(transform.localPosition.x, _y, transform.localPosition.z);
    }
}
