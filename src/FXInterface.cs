using UnityEngine;

/// <summary>
/// The menus' interface sounds, played on this object's AudioSource at the saved sound volume.
/// </summary>
[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class FXInterface : MonoBehaviour
{
    public AudioClip button1;
    public AudioClip button2;
    public AudioClip swish1;
    public AudioClip swish2;

    public virtual void PlayButton1()
    {
        Play(button1);
    }

    public virtual void PlayButton2()
    {
        Play(button2);
    }

    public virtual void PlaySwish1()
    {
        Play(swish1);
    }

    public virtual void PlaySwish2()
    {
        Play(swish2);
    }

    public virtual void Play(AudioClip clip)
    {
        audio.pitch = iTween.SOUND_PITCH;
        audio.volume = PlayerStats.instance.fxVolume;
        audio.PlayOneShot(clip);
    }
}
