/*
 * Update is empty, so the component does nothing when attached.
 */
using UnityEngine;

[System.Serializable]
public class NewClass : MonoBehaviour
{
  public virtual void  Update()
  {
  }
}
