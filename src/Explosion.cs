/// <summary>
/// Applies a blast once, through the coroutine Unity runs for Start. It announces the blast via
/// Notif, then gives each collider in the radius damage that falls off with distance, routed by
/// tag. After a short pause it pushes nearby rigid bodies, runs any particle emitter briefly and
/// schedules its own destruction.
/// </summary>
[System.Serializable]
public class Explosion : UnityEngine.MonoBehaviour {
    public float explosionRadius;
    public float explosionPower;
    public float explosionDamage;
    public float explosionTimeout;
    public Explosion() {
        explosionRadius = 5f;
        explosionPower = 10f;
        explosionDamage = 150f;
        explosionTimeout = 2f;
    }
    public virtual System.Collections.IEnumerator Start() {
        UnityEngine.Vector3 explosionPosition;
        UnityEngine.Collider[] colliders;
        explosionPosition = this.transform.position;
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_EXPLOSION_HAPPEN);
        colliders = UnityEngine.Physics.OverlapSphere(explosionPosition, explosionRadius);
        foreach (UnityEngine.Collider hitCollider in colliders) {
            if (hitCollider.name == "HeadCollider") {
                continue;
            }
            UnityEngine.Vector3 closestPoint;
            float distance;
            float hitPoints;
            closestPoint = hitCollider.ClosestPointOnBounds(explosionPosition);
            distance = UnityEngine.Vector3.Distance(closestPoint, explosionPosition);
            // Damage falls linearly to zero at the radius: with radius 5 and damage 150, bounds 2
            // units away give (1 - 0.4) * 150 = 90, and 5 or more units give 0.
            hitPoints = 1 - UnityEngine.Mathf.Clamp01(distance / explosionRadius);
            hitPoints *= explosionDamage;
            if (hitCollider.gameObject.tag == "Explodable") {
                hitCollider.collider.BroadcastMessage("OnDamage", hitPoints);
            } else if (hitCollider.tag == "Player") {
                Notif.getInstance().Dispatch(this, ApplicationModel.ON_PLAYER_DAMAGED, hitPoints);
            }
            // This is a separate check, not part of the chain above, so zombie damage goes through
            // the ZombieInterface component on the hit object.
            if (hitCollider.tag == "Zombie") {
                ZombieInterface zombie;
                zombie = (ZombieInterface)hitCollider.GetComponent(typeof(ZombieInterface));
                zombie.OnExplosionHit(hitPoints);
            }
        }
        // The push uses a fresh sphere query after 0.05 seconds and skips zombies, which take only
        // the interface hit.
        yield return new UnityEngine.WaitForSeconds(0.05f);
        colliders = UnityEngine.Physics.OverlapSphere(explosionPosition, explosionRadius);
        foreach (UnityEngine.Collider pushedCollider in colliders) {
            if (pushedCollider.rigidbody && pushedCollider.tag != "Zombie") {
                pushedCollider.rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, 3);
            }
        }
        if (this.particleEmitter)
        {
            this.particleEmitter.emit = true;
            yield return new UnityEngine.WaitForSeconds(0.5f);
            this.particleEmitter.emit = false;
        }
        UnityEngine.Object.Destroy(this.gameObject, explosionTimeout);
    }
}
