/*
 * Moves this object over its target each frame in x and z, keeping its own height.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowObjectXZ : MonoBehaviour
{
    public Transform target;

    public virtual void Update()
    {
        this.transform.position = new Vector3(target.position.x, this.transform.position.y, target.position.z);
    }
}
