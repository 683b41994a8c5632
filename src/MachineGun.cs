/// <summary>
/// Hitscan gun. Each shot raycasts forward up to range and spends one bullet, and an empty clip
/// starts a reload automatically.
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
    /// <summary>
    /// This is how long the muzzle flash stays visible after a shot, in seconds.
    /// </summary>
    private float muzzleDisplayTIme;
    public MachineGun() {
        range = (float)100;
        fireRate = (float)0.1;
        force = (float)10;
        damage = (float)5;
        bulletsPerClip = 40;
        clips = 20;
        reloadTime = 1;
        muzzleDisplayTIme = (float)0.05;
    }
    public virtual void Start() {
        // GetComponentInChildren also checks this object itself. The emitter is optional.
        hitParticles = (UnityEngine.ParticleEmitter)((UnityEngine.Component)this).GetComponentInChildren(typeof(UnityEngine.ParticleEmitter));
        UnityEngine.Debug.Log((("hitParticles " + hitParticles) as string));
        if ((bool)((UnityEngine.Object)hitParticles))
        {
            // Emission is switched off so particles appear only through Emit() on hits.
            hitParticles.emit = false;
        }
        bulletsLeft = bulletsPerClip;
    }
    /// <summary>
    /// The flash is hidden on the first frame that is more than muzzleDisplayTIme after the last
    /// shot, so with 0.05 it shows for at least 0.05 s.
    /// </summary>
    public virtual void LateUpdate() {
        bool isActive;
        isActive = true;
        if ((bool)((UnityEngine.Object)muzzleFlash) && muzzleFlash.activeSelf == isActive) {
            if (UnityEngine.Time.time > (lastFire + muzzleDisplayTIme)) {
                muzzleFlash.SetActive(false);
            }
        }
    }
    public virtual void FireStop() {
    }
    public virtual void Fire() {
        // bulletsLeft stays 0 during a reload, so firing is blocked until Reload refills the clip.
        if (bulletsLeft == 0) {
            return;
        }
        // fireRate is the minimum gap between shots in seconds. 0.1 allows at most about 10 shots
        // per second.
        if (UnityEngine.Time.time > (lastFire + fireRate)) {
            FireOneShot();
            // Taken after the shot so that LateUpdate times the flash from it.
            lastFire = UnityEngine.Time.time;
        }
    }
    public virtual void FireOneShot() {
        UnityEngine.Vector3 direction;
        UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
        direction = ((UnityEngine.Component)this).transform.TransformDirection(UnityEngine.Vector3.forward);
        ((UnityEngine.Component)((UnityEngine.Component)this).transform.GetChild(0)).animation.Play("Fire");
        ((UnityEngine.Component)this).audio.pitch = iTween.SOUND_PITCH;
        ((UnityEngine.Component)this).audio.PlayOneShot(shotSound);
        if ((bool)((UnityEngine.Object)muzzleFlash))
        {
            muzzleFlash.SetActive(true);
        }
        // The ray starts at this transform's position and follows its local forward.
        if (UnityEngine.Physics.Raycast(((UnityEngine.Component)this).transform.position, direction, out hit, range)) {
            UnityEngine.Debug.Log((("hit " + hit.rigidbody) as string));
            if ((bool)((UnityEngine.Object)hit.rigidbody))
            {
                hit.rigidbody.AddForceAtPosition(force * direction, hit.point);
            }
            if ((bool)((UnityEngine.Object)hitParticles))
            {
                ((UnityEngine.Component)hitParticles).transform.position = hit.point;
                ((UnityEngine.Component)hitParticles).transform.rotation = UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, hit.normal);
                hitParticles.Emit();
            }
            ((UnityEngine.Component)hit.collider).SendMessageUpwards("ApplyDamage", damage, UnityEngine.SendMessageOptions.DontRequireReceiver);
            // Zombies take bullets through their ZombieInterface, on the body or its child HeadCollider.
            UnityEngine.Component zombie = hit.collider.GetComponent(typeof(ZombieInterface)) ?? (hit.transform.parent ? hit.transform.parent.GetComponent(typeof(ZombieInterface)) : null);
            if ((bool)((UnityEngine.Object)zombie)) ((ZombieInterface)zombie).OnBulletHit(damage, hit, new UnityEngine.Ray(((UnityEngine.Component)this).transform.position, direction));
        }
        // A bullet is spent whether or not the ray hits anything.
        bulletsLeft--;
        ((UnityEngine.Behaviour)this).enabled = true;
        // Reload starts only here, on the shot that empties the clip.
        if (bulletsLeft == 0) {
            StartCoroutine_Auto(Reload());
        }
    }
    public virtual System.Collections.IEnumerator Reload() {
        ((UnityEngine.Component)((UnityEngine.Component)this).transform.GetChild(0)).animation.Play("Reload");
        yield return new UnityEngine.WaitForSeconds(reloadTime);
        // With no clips left, bulletsLeft stays 0 and Fire keeps returning early. With the
        // defaults the gun fires 40 + 20 * 40 = 840 shots in total.
        if (clips > 0) {
            clips--;
            bulletsLeft = bulletsPerClip;
        }
    }
    public virtual int GetBulletsLeft() {
        return bulletsLeft;
    }
    public virtual void Main() {
    }
}
