/*
 * Opens the GUIStore assigned in the inspector on click, unless a popup is open.
 */
using UnityEngine;

[System.Serializable]
public class StartStoreButton : MonoBehaviour
{
  public GUIStore comp;

  public virtual void  OnMouseDown()
{
    if (!ApplicationModel.POPUP_MODE)
    comp.show(true);
  }
}
