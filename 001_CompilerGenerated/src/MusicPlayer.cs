using System.Collections;
using UnityEngine;

/// <summary>
/// The music of a scene, played by this object's AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class MusicPlayer : MonoBehaviour
{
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
