/*
 * Declares trigger and collide handlers whose bodies are empty, so they do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnerTrigger : MonoBehaviour
{
    public virtual void OnTriggerStay()
    {
    }

    public virtual void OnTriggerEnter()
    {
    }

    public virtual void OnCollideEnter()
    {
    }
}
