/// <summary>
/// Plays weapon feedback in response to notifications. It registers with Notif for the player-fire
/// event. Each OnPlayerFire starts SmallReload, which plays the Fire animation and then the reload
/// sound reloadTime seconds later.
/// </summary>
[System.Serializable]
public class ShotGun : UnityEngine.MonoBehaviour {
    private float reloadTime;
    public UnityEngine.AudioClip reloadSound;
    public ShotGun() {
        reloadTime = 0.2f;
    }
    public virtual void Start() {
        Notif.getInstance().Add(this, ApplicationModel.ON_PLAYER_FIRE);
    }
    public virtual void OnPlayerFire(Notification n) {
        StartCoroutine(SmallReload());
    }
    public virtual System.Collections.IEnumerator SmallReload() {
        // The animated model is expected at child 0 of child 0.
        this.transform.GetChild(0).GetChild(0).animation.Play("Fire");
        yield return new UnityEngine.WaitForSeconds(reloadTime);
        this.audio.pitch = iTween.SOUND_PITCH;
        this.audio.PlayOneShot(reloadSound);
    }
    public virtual System.Collections.IEnumerator Reload() {
        this.transform.GetChild(0).GetChild(0).animation.Play("Reload");
        yield return new UnityEngine.WaitForSeconds(reloadTime);
        this.audio.pitch = iTween.SOUND_PITCH;
        this.audio.PlayOneShot(reloadSound);
    }
}
