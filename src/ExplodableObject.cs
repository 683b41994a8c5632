/*
 * Wears hit points down through OnDamage; when they first reach zero or below, a child particle
 * emitter starts and Detonate runs after detonationDelay, replacing the object with an optional
 * explosion and a wreck that keeps its motion.
 */
using System;
using UnityEngine;

[Serializable]
[UnityEngine.RequireComponent(typeof(Rigidbody))]
public class ExplodableObject : MonoBehaviour
{
    public float hitPoints;

    public float detonationDelay;

    public Transform explosion;

    public Rigidbody deadReplacement;

    public ExplodableObject()
    {
        this.hitPoints = 100;
    }

    public virtual void OnDamage(float damage)
    {
        // Damage after death is ignored, so Detonate is scheduled only once: 100 points hit by 60
        // and then 60 leaves -20 and triggers it.
        if (!(hitPoints > 0)) return;
        hitPoints -= damage;
        if (!(hitPoints > 0))
        {
            ParticleEmitter particleEmitter = (ParticleEmitter)this.GetComponentInChildren(typeof(ParticleEmitter));
            if (particleEmitter) particleEmitter.emit = true;
            Invoke("Detonate", detonationDelay);
        }
    }

    public virtual void Detonate()
    {
        // Destroy takes effect at the end of the frame, so position and velocity are still read
        // below.
        UnityEngine.Object.Destroy(this.gameObject);
        if (explosion) UnityEngine.Object.Instantiate(explosion, this.transform.position, this.transform.rotation);
        Rigidbody rigidbody;
        if (deadReplacement)
        {
            rigidbody = (Rigidbody)UnityEngine.Object.Instantiate(this.deadReplacement, this.transform.position, this.transform.rotation);
            rigidbody.velocity = this.rigidbody.velocity;
            rigidbody.angularVelocity = this.rigidbody.angularVelocity;
        }
        ParticleEmitter particleEmitter = (ParticleEmitter)this.GetComponentInChildren(typeof(ParticleEmitter));
        if (particleEmitter)
        {
            particleEmitter.emit = false;
            // Unparenting lets the emitter outlive the destroyed object.
            particleEmitter.transform.parent = null;
        }
    }
}
