/*
 * The tutorial speech panel: it hides the banner ad when shown and changes its localized text by
 * key.
 */
using UnityEngine;

public class TutorialTalk : MonoBehaviour 
{
    [SerializeField]
    private UIEnhanceLocalize myLocal;
	
	// Use this for initialization
	void Start () {
	
	}
	

    public void Show()
    {
        this.gameObject.SetActive(true);
        AdsManager.Instance.hideBanner();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }


    public void SetLocalKey(string key)
    {
        // Toggling enabled around the key change runs the component's disable and enable handlers
        // with the new key in place.
        myLocal.enabled = false;
        myLocal.key = key;
        myLocal.enabled = true;
    }

}
