/*
 * Base class for panel layers: it caches the UIPanel on Start, then calls the Init hook, and shows
 * or hides by enabling the panel.
 */
using UnityEngine;


public class UILayer : MonoBehaviour
{

    protected UIPanel myPanelClass;

    // Use this for initialization
    void Start()
    {
        // Show, Hide and isShowing all use this panel, so they need Start to have run first.
        myPanelClass = this.GetComponent<UIPanel>();
        Init();


    }

    /// <summary>
    /// Subclasses override this for setup; it runs after the panel is cached.
    /// </summary>
    protected virtual void Init()
    {

    }


    public virtual void Show()
    {
        myPanelClass.enabled = true;
    }

    public virtual void Hide()
    {
        myPanelClass.enabled = false;
    }

    public bool isShowing()
    {
        return myPanelClass.enabled;
    }

    public virtual void Process(float dt)
    {

    }

}
