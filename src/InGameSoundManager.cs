/*
 * Sound playback over two AudioSources made by Init, one for music and one for effects, so Init
 * must run before any Play call. Clips are loaded once by path and cached. The music volume is set
 * on its source, while each effect is played at the stored effect volume.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the music and the sound effects through two AudioSources; the volumes are kept in
/// PlayerPrefs.
/// </summary>
public class InGameSoundManager : GenericSingletonClass<InGameSoundManager>
{
    AudioSource myBGMSource;
    AudioSource mySFXSource;
    Dictionary<string, AudioClip> myLst_Clip = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Both volumes default to 1 when nothing is stored.
    /// </summary>
    public float BGMVolume { get { return PlayerPrefs.GetFloat("BGM_VOLUME", 1f); } }
    public float SFXVolume { get { return PlayerPrefs.GetFloat("SFX_VOLUME", 1f); } }

    public void Init()
    {
        myBGMSource = gameObject.AddComponent<AudioSource>();
        mySFXSource = gameObject.AddComponent<AudioSource>();
        myBGMSource.volume = BGMVolume;
    }

    public void PreLoad(string name)
    {
        // A path that loads nothing is cached as null and is not loaded again.
        if (!myLst_Clip.ContainsKey(name))
        {
            myLst_Clip[name] = Resources.Load<AudioClip>(name);
        }
    }

    AudioClip getClip(string name)
    {
        PreLoad(name);
        return myLst_Clip[name];
    }

    public void PlayBGM(string name, bool loop)
    {
        myBGMSource.clip = getClip(name);
        myBGMSource.loop = loop;
        myBGMSource.Play();
    }

    public void StopBGM()
    {
        myBGMSource.Stop();
    }

    // Effects play once over each other; every caller passes loop false.
    public void PlaySfx(string name, bool loop)
    {
        mySFXSource.PlayOneShot(getClip(name), SFXVolume);
    }

    public void BGMChangeVolume(float volume)
    {
        PlayerPrefs.SetFloat("BGM_VOLUME", volume);
        // Saved and applied at once; the effect volume, by contrast, only takes effect on the next
        // effect.
        myBGMSource.volume = volume;
    }

    public void SFXChangeVolume(float volume)
    {
        PlayerPrefs.SetFloat("SFX_VOLUME", volume);
    }
}
