using System.Collections;
using UnityEngine;

/// <summary>
/// The music of a scene, played by this object's AudioSource at the saved music volume.
/// </summary>
[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class MusicPlayer : MonoBehaviour
{
    public virtual void Start()
    {
        audio.volume = PlayerStats.instance.musicVolume;
        Notif.getInstance().Add(this, ApplicationModel.ON_MUSIC_VOLUME_CHANGED);
    }

    /// <summary>
    /// The options screen sends the music volume (0 to 1) while it is open.
    /// </summary>
    public virtual void OnMusicVolumeChanged(Notification n)
    {
        audio.volume = System.Convert.ToSingle(n.data);
    }

    /// <summary>
    /// Lowers the volume to 0 over the given seconds of game time.
    /// </summary>
    public virtual void FadeOut(float seconds)
    {
        StartCoroutine(FadeVolume(seconds));
    }

    public virtual IEnumerator FadeVolume(float seconds)
    {
        float startVolume = audio.volume;
        float elapsed = 0;
        while (elapsed < seconds)
        {
            elapsed += Time.deltaTime;
            audio.volume = Mathf.Lerp(startVolume, 0, elapsed / seconds);
            yield return null;
        }
        audio.volume = 0;
    }
}
