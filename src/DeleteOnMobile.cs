/*
 * Destroys its game object delay seconds after start; Clear destroys every direct child object.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DeleteOnMobile : MonoBehaviour
{
    public float delay;

    public virtual void Start()
    {
        UnityEngine.Object.Destroy(this.gameObject, this.delay);
    }

    public virtual void Clear()
    {
        // The children are collected in a first loop and destroyed in a second.
        UnityScript.Lang.Array array = new UnityScript.Lang.Array();
        foreach (Transform transform in this.transform)
        {
            array.Push(transform.gameObject);
        }
        foreach (object obj in array)
        {
            UnityEngine.Object.Destroy((UnityEngine.Object)obj);
        }
    }
}
