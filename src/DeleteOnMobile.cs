using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DeleteOnMobile : MonoBehaviour
{
    public float delay;

    public virtual void Start()
    {
        // Removes the whole GameObject delay seconds after Start; a delay of zero still waits
        // until the end of the current frame.
        UnityEngine.Object.Destroy(this.gameObject, this.delay);
    }

    public virtual void Clear()
    {
        // Children are gathered first and destroyed in a second pass, so the destroy loop never
        // walks the transform's live child list.
        UnityScript.Lang.Array array = new UnityScript.Lang.Array();
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
        while (enumerator.MoveNext())
        {
            Transform transform = (Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
            array.Push(transform.gameObject);
            UnityRuntimeServices.Update(enumerator, transform);
        }
        object obj;
        System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(array);
        while (enumerator2.MoveNext())
        {
            obj = enumerator2.Current;
            UnityEngine.Object.Destroy((UnityEngine.Object)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.Object)));
            UnityRuntimeServices.Update(enumerator2, obj);
        }
    }

    public virtual void Main()
    {
    }
}
