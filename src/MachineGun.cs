/// <summary>
/// Implements a hitscan automatic weapon driven by Fire messages. Fire enforces the empty clip and
/// the fireRate cooldown. FireOneShot plays the shot, raycasts forward, pushes and damages what it
/// hits and spends a bullet, and an empty clip starts Reload, which refills from the spare clips.
/// LateUpdate hides the muzzle flash once muzzleDisplayTIme has passed since the lastFire time that
/// Fire records.
/// </summary>
[System.Serializable]
public class MachineGun : UnityEngine.MonoBehaviour {
    public float range;
    public float fireRate;
    public float force;
    public float damage;
    private UnityEngine.ParticleEmitter hitParticles;
    public int bulletsPerClip;
    public int clips;
    public int reloadTime;
    public UnityEngine.GameObject muzzleFlash;
    public UnityEngine.AudioClip shotSound;
    public UnityEngine.AudioClip reloadSound;
    private int bulletsLeft;
    private float lastFire;
    private float muzzleDisplayTIme;
    public MachineGun() {
        range = 100f;
        fireRate = 0.1f;
        force = 10f;
        damage = 5f;
        bulletsPerClip = 40;
        clips = 20;
        reloadTime = 1;
        muzzleDisplayTIme = 0.05f;
    }
    public virtual void Start() {
        hitParticles = (UnityEngine.ParticleEmitter)this.GetComponentInChildren(typeof(UnityEngine.ParticleEmitter));
        UnityEngine.Debug.Log("hitParticles " + hitParticles);
        if (hitParticles)
        {
            hitParticles.emit = false;
        }
        // hitParticles stays null when no child emitter exists, and its later use checks for that.
        bulletsLeft = bulletsPerClip;
    }
    public virtual void LateUpdate() {
        if (muzzleFlash && muzzleFlash.activeSelf) {
            if (UnityEngine.Time.time > (lastFire + muzzleDisplayTIme)) {
                muzzleFlash.SetActive(false);
            }
        }
    }
    public virtual void FireStop() {
    }
    public virtual void Fire() {
        // While a reload is pending bulletsLeft is 0, so Fire does nothing until Reload refills
        // it. Once clips reaches 0 the weapon stays empty.
        if (bulletsLeft == 0) {
            return;
        }
        // This allows at most one shot per fireRate seconds: with 0.1, holding fire gives about
        // ten shots a second, also bounded by frame rate.
        if (UnityEngine.Time.time > (lastFire + fireRate)) {
            FireOneShot();
            lastFire = UnityEngine.Time.time;
        }
    }
    public virtual void FireOneShot() {
        UnityEngine.Vector3 direction;
        UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
        direction = this.transform.TransformDirection(UnityEngine.Vector3.forward);
        this.transform.GetChild(0).animation.Play("Fire");
        this.audio.pitch = iTween.SOUND_PITCH;
        this.audio.PlayOneShot(shotSound);
        if (muzzleFlash)
        {
            muzzleFlash.SetActive(true);
        }
        // Only a hit within range gets force, particles and damage; a miss still spends a bullet
        // below.
        if (UnityEngine.Physics.Raycast(this.transform.position, direction, out hit, range)) {
            UnityEngine.Debug.Log("hit " + hit.rigidbody);
            if (hit.rigidbody)
            {
                hit.rigidbody.AddForceAtPosition(force * direction, hit.point);
            }
            if (hitParticles)
            {
                hitParticles.transform.position = hit.point;
                hitParticles.transform.rotation = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, hit.normal);
                hitParticles.Emit();
            }
            hit.collider.SendMessageUpwards("ApplyDamage", damage, UnityEngine.SendMessageOptions.DontRequireReceiver);
            // Zombies take bullets through their ZombieInterface, on the body or its child HeadCollider.
            UnityEngine.Component zombie = hit.collider.GetComponent(typeof(ZombieInterface)) ?? (hit.transform.parent ? hit.transform.parent.GetComponent(typeof(ZombieInterface)) : null);
            if (zombie) ((ZombieInterface)zombie).OnBulletHit(damage, hit, new UnityEngine.Ray(this.transform.position, direction));
        }
        // A bullet is spent per shot, hit or miss. The zero check below starts one reload, because
        // Fire refuses to shoot at zero.
        bulletsLeft--;
        this.enabled = true;
        if (bulletsLeft == 0) {
            StartCoroutine(Reload());
        }
    }
    public virtual System.Collections.IEnumerator Reload() {
        this.transform.GetChild(0).animation.Play("Reload");
        yield return new UnityEngine.WaitForSeconds(reloadTime);
        // With 20 clips of 40 bullets, the weapon fires 40 + 20 * 40 = 840 shots in total.
        if (clips > 0) {
            clips--;
            bulletsLeft = bulletsPerClip;
        }
    }
    public virtual int GetBulletsLeft() {
        return bulletsLeft;
    }
}
