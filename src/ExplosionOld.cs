[System.Serializable]
public class ExplosionOld : UnityEngine.MonoBehaviour {
    public float explosionRadius;
    public float explosionPower;
    public float explosionDamage;
    public float explosionTime;
    public ExplosionOld() {
        explosionRadius = (float)5;
        explosionPower = (float)10;
        explosionDamage = (float)100;
        explosionTime = (float)1;
    }
    /// <summary>
    /// Applies force and damage in a single pass, then removes itself.
    /// </summary>
    public virtual System.Collections.IEnumerator Start() {
        UnityEngine.Vector3 explosionPosition;
        UnityEngine.Collider[] colliders;
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_EXPLOSION_HAPPEN);
        explosionPosition = ((UnityEngine.Component)this).transform.position;
        colliders = UnityEngine.Physics.OverlapSphere(explosionPosition, explosionRadius);
        int index = 0;
        UnityEngine.Collider[] hitColliders;
        hitColliders = colliders;
        for (int count = ((System.Array)hitColliders).Length; index < count; index++) {
            // Null entries in the overlap result are skipped.
            if (!((UnityEngine.Object)hitColliders[index])) {
                continue;
            }
            {
                // Colliders without a rigidbody get neither force nor damage.
                if (((UnityEngine.Component)hitColliders[index]).rigidbody) {
                    ((UnityEngine.Component)hitColliders[index]).rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, 3);
                    UnityEngine.Vector3 closestPoint;
                    float distance;
                    float hitPoints;
                    // Distance is measured to the rigidbody's bounds. With radius 5 and damage
                    // 100, a point 1 unit away gives (1 - 0.2) * 100 = 80.
                    closestPoint = ((UnityEngine.Component)hitColliders[index]).rigidbody.ClosestPointOnBounds(explosionPosition);
                    distance = UnityEngine.Vector3.Distance(closestPoint, explosionPosition);
                    hitPoints = 1 - ((float)UnityEngine.Mathf.Clamp01(distance / explosionRadius));
                    // Damage goes out as ApplyDamage sent up the hierarchy from the rigidbody, and
                    // objects without a receiver are ignored.
                    hitPoints *= explosionDamage;
                    UnityScript.Lang.Array temp;
                    temp = new UnityScript.Lang.Array();
                    temp[0] = hitPoints;
                    temp[1] = hitColliders[index];
                    ((UnityEngine.Component)((UnityEngine.Component)hitColliders[index]).rigidbody).SendMessageUpwards("ApplyDamage", hitPoints, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        if ((bool)((UnityEngine.Object)((UnityEngine.Component)this).particleEmitter))
        {
            ((UnityEngine.Component)this).particleEmitter.emit = true;
            yield return new UnityEngine.WaitForSeconds(0.5f);
            ((UnityEngine.Component)this).particleEmitter.emit = false;
        }
        // Removal is delayed by explosionTime seconds after any particle emission.
        UnityEngine.Object.Destroy(((UnityEngine.Component)this).gameObject, explosionTime);
    }
    public virtual void Main() {
    }
}
