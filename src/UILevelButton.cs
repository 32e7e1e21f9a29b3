/*
 * Manages one row of the upgrade list: Init caches the button and collider and sets the name,
 * UpdateContent fills the level, description and cost, and SetTouchEnable switches between an
 * active and a disabled look.
 */
using UnityEngine;

public class UILevelButton : MonoBehaviour
{

    [SerializeField]
    private UILabel myLbl_level;

    [SerializeField]
    private UILabel myLbl_Desc;
    [SerializeField]
    private UILabel myLbl_Cost;
    [SerializeField]
    private UILabel myLbl_Name;


    private Collider myCollider;
    private UIButton myButtonClass;

    // Use this for initialization

    public void Init(string name)
    {
        // Init must run before SetTouchEnable, which uses these cached components.
        myCollider = this.GetComponent<Collider>();
        myButtonClass = this.GetComponent<UIButton>();
        myLbl_Name.text = name;
    }

    public void UpdateContent(string lv, string desc, string cost)
    {

        myLbl_level.text = lv;
        myLbl_Desc.text = desc;
        myLbl_Cost.text = cost;
    }

    public void SetTouchEnable(bool show)
    {
        // Both the button and its collider are toggled, so a disabled row neither responds nor
        // takes clicks.
        myButtonClass.enabled = show;
        myCollider.enabled = show;

        if (show)
        {
            // Active look: pale cream text with a dark red effect color (197, 42, 20 out of 255).
            myLbl_Cost.color = new Color(255f / 255f, 241f / 255f, 206f / 255f);
            myLbl_Desc.color = new Color(255f / 255f, 241f / 255f, 206f / 255f);
            myLbl_Desc.effectColor = new Color(197f / 255f, 42f / 255f, 20f / 255f);
            myButtonClass.defaultColor = Color.white;
        }
        else
        {
            // Disabled look: red cost, gray description, a near-black effect color and a gray
            // button tint.
            myLbl_Cost.color = Color.red;
            myLbl_Desc.color = Color.gray;
            myLbl_Desc.effectColor = new Color(0.1f, 0.1f, 0.1f);
            myButtonClass.defaultColor = Color.gray;
        }
    }


}
