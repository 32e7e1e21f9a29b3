/*
 * Passes the slider's value to the sound manager as the music volume whenever it changes.
 */
using UnityEngine;

public class SlideBgm : MonoBehaviour
{
    [SerializeField]
    private UISlider mySlider;

    public void OnValueChange()
    {
        InGameSoundManager.Instance.BGMChangeVolume(mySlider.value);
    }


}
