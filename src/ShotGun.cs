[System.Serializable]
public class ShotGun : UnityEngine.MonoBehaviour {
    private float reloadTime;
    public UnityEngine.AudioClip reloadSound;
    public ShotGun() {
        reloadTime = (float)0.2;
    }
    /// <summary>
    /// Subscribes this object to ON_PLAYER_FIRE notifications.
    /// </summary>
    public virtual void Start() {
        Notif.getInstance().Add(this, ApplicationModel.ON_PLAYER_FIRE);
    }
    public virtual void OnPlayerFire(Notification n) {
        StartCoroutine_Auto(SmallReload());
    }
    /// <summary>
    /// Plays "Fire" on the grandchild model, then the reload sound after reloadTime (0.2 s).
    /// </summary>
    public virtual System.Collections.IEnumerator SmallReload() {
        ((UnityEngine.Component)((UnityEngine.Component)this).transform.GetChild(0).GetChild(0)).animation.Play("Fire");
        yield return new UnityEngine.WaitForSeconds(reloadTime);
        ((UnityEngine.Component)this).audio.pitch = iTween.SOUND_PITCH;
        ((UnityEngine.Component)this).audio.PlayOneShot(reloadSound);
    }
    /// <summary>
    /// Same timing as SmallReload, but plays the "Reload" animation.
    /// </summary>
    public virtual System.Collections.IEnumerator Reload() {
        ((UnityEngine.Component)((UnityEngine.Component)this).transform.GetChild(0).GetChild(0)).animation.Play("Reload");
        yield return new UnityEngine.WaitForSeconds(reloadTime);
        ((UnityEngine.Component)this).audio.pitch = iTween.SOUND_PITCH;
        ((UnityEngine.Component)this).audio.PlayOneShot(reloadSound);
    }
    public virtual void Main() {
    }
}
