/*
 * Covers the whole screen with the localized loading text for as long as
 * ApplicationModel.IS_LOADING is set.
 */
using UnityEngine;

[System.Serializable]
public class Loading : MonoBehaviour
{
  public GUIStyle textStyle;


  public virtual void  Start()
  {
  }

  public virtual void  OnGUI()
  {
    if (ApplicationModel.IS_LOADING)
    {
      GUI.Label(new Rect(0, 0, Screen.width, Screen.height), I18n.Get("loading"), textStyle);
    }
  }
}
