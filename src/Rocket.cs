/// <summary>
/// Controls a fired projectile's life. On start it plays a random missile sound and schedules Kill
/// after timeOut seconds. On a collision it spawns the explosion prefab, and any impact prefab, at
/// the contact point, then calls Kill. Kill stops the emitter and sound, detaches children so they
/// outlive the rocket, and destroys it.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.Rigidbody))]
public class Rocket : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject explosion;
    public float timeOut;
    public UnityEngine.AudioClip[] missileSounds;
    public UnityEngine.GameObject impact;
    public Rocket() {
        timeOut = 5f;
    }
    public virtual void Start() {
        // Integer Random.Range excludes the upper bound, so any index from 0 to Length - 1 can be
        // picked; the array needs at least one clip.
        this.audio.clip = missileSounds[UnityEngine.Random.Range(0, missileSounds.Length)];
        this.audio.pitch = iTween.SOUND_PITCH;
        this.audio.Play();
        Invoke("Kill", timeOut);
    }
    public virtual void OnCollisionEnter(UnityEngine.Collision collision) {
        UnityEngine.ContactPoint contact;
        UnityEngine.Quaternion rot;
        UnityEngine.Quaternion impactPointRot;
        UnityEngine.MonoBehaviour.print("ROCKET OnCollisionEnter " + collision);
        if (collision.gameObject.name == "FPSCamera") {
            return;
        }
        UnityEngine.MonoBehaviour.print("collider " + collision.gameObject);
        UnityEngine.MonoBehaviour.print("collider " + collision.gameObject.name);
        contact = collision.contacts[0];
        // The explosion's up axis is aligned with the surface normal, while the impact's forward
        // axis is aligned with it.
        rot = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, contact.normal);
        impactPointRot = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.forward, contact.normal);
        UnityEngine.Object.Instantiate(explosion, contact.point, rot);
        if (impact)
        {
            UnityEngine.Object.Instantiate(impact, contact.point, impactPointRot);
        }
        Kill();
    }
    public virtual void Kill() {
        UnityEngine.ParticleEmitter emitter;
        emitter = (UnityEngine.ParticleEmitter)this.GetComponentInChildren(typeof(UnityEngine.ParticleEmitter));
        if (emitter)
        {
            emitter.emit = false;
        }
        this.audio.Stop();
        this.transform.DetachChildren();
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
