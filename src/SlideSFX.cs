/*
 * Passes the slider's value to the sound manager as the effects volume whenever it changes.
 */
using UnityEngine;

public class SlideSFX : MonoBehaviour
{

    [SerializeField]
    private UISlider mySlider;

    public void OnValueChange()
    {
         InGameSoundManager.Instance.SFXChangeVolume(mySlider.value);
    }


}
