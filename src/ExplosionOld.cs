/// <summary>
/// Applies a blast in one pass, through the coroutine Unity runs for Start. After announcing the
/// blast via Notif, it pushes each collider in the sphere that has a rigid body and sends it an
/// ApplyDamage message scaled by distance. Then any particle emitter runs briefly and the object is
/// destroyed after a delay. Colliders without a rigid body are neither pushed nor damaged.
/// </summary>
[System.Serializable]
public class ExplosionOld : UnityEngine.MonoBehaviour {
    public float explosionRadius;
    public float explosionPower;
    public float explosionDamage;
    public float explosionTime;
    public ExplosionOld() {
        explosionRadius = 5f;
        explosionPower = 10f;
        explosionDamage = 100f;
        explosionTime = 1f;
    }
    public virtual System.Collections.IEnumerator Start() {
        UnityEngine.Vector3 explosionPosition;
        UnityEngine.Collider[] colliders;
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_EXPLOSION_HAPPEN);
        explosionPosition = this.transform.position;
        colliders = UnityEngine.Physics.OverlapSphere(explosionPosition, explosionRadius);
        for (int index = 0; index < colliders.Length; index++) {
            if (!colliders[index]) {
                continue;
            }
            {
                if (colliders[index].rigidbody) {
                    colliders[index].rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, 3);
                    UnityEngine.Vector3 closestPoint;
                    float distance;
                    float hitPoints;
                    closestPoint = colliders[index].rigidbody.ClosestPointOnBounds(explosionPosition);
                    distance = UnityEngine.Vector3.Distance(closestPoint, explosionPosition);
                    // With radius 5 and damage 100, a rigid body whose bounds are 1 unit away gets
                    // (1 - 0.2) * 100 = 80.
                    hitPoints = 1 - UnityEngine.Mathf.Clamp01(distance / explosionRadius);
                    hitPoints *= explosionDamage;
                    // SendMessageUpwards reaches the rigid body's object and its parents, and
                    // DontRequireReceiver lets objects without an ApplyDamage handler pass
                    // silently.
                    colliders[index].rigidbody.SendMessageUpwards("ApplyDamage", hitPoints, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        if (this.particleEmitter)
        {
            this.particleEmitter.emit = true;
            yield return new UnityEngine.WaitForSeconds(0.5f);
            this.particleEmitter.emit = false;
        }
        UnityEngine.Object.Destroy(this.gameObject, explosionTime);
    }
}
