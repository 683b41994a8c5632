/*
 * Schedules its game object's destruction every frame, timeout seconds ahead, two by default.
 */
using System;
using UnityEngine;

[Serializable]
public class AutoDestroy : MonoBehaviour
{
    public float timeout;

    public AutoDestroy()
    {
        this.timeout = 2;
    }

    public virtual void Update()
    {
        UnityEngine.Object.Destroy(this.gameObject, this.timeout);
    }
}
