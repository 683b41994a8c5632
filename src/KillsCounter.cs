/*
 * Draws a right-anchored HUD panel and writes ApplicationModel.PLAYER_KILLS_COUNT over it each
 * frame.
 */
using UnityEngine;

[System.Serializable]
public class KillsCounter : MonoBehaviour
{
  public Texture2D textureBackground;
  public GUIStyle middleTextStyle;
  
  private GUIText guiTexte;
  private int rightOffset = 415;

  public virtual void  Start()
  {
    guiTexte = (GUIText) GetComponent(typeof(GUIText));
  }

  public virtual void  OnGUI()
  {
    GUI.DrawTexture(new Rect(Screen.width - textureBackground.width - rightOffset, 0, textureBackground.width, textureBackground.height), textureBackground);

    // The label starts 125 pixels left of the panel's right edge, because both positions use the
    // same rightOffset.
    GUI.Label(new Rect(Screen.width - rightOffset - 125, 70, 80, 20), ApplicationModel.PLAYER_KILLS_COUNT.ToString(), middleTextStyle);
  }
}
