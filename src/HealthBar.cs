/*
 * Draws a right-anchored top HUD panel: a background, a health fill clipped to the current
 * percentage, the player's level and the player's points. ON_PLAYER_HEALTH_CHANGE notifications
 * set healthPercent. Each frame the level is read from PlayerStats and the points from
 * ApplicationModel.
 */
using UnityEngine;

[System.Serializable]
public class HealthBar : MonoBehaviour
{
  public Texture2D textureBackground;
  public Texture2D textureHealthBar;
  public GUIStyle textStyle;

  private GUIText guiTextLevel;
  private GUIText guiTextPoints;

  private int healthGroupWidth = 100;
  private int weaponSelected;
  private int deadZoneIndex;
  private bool isOpen;
  private int rightOffset = 550;
  private float healthPercent = 100.0F;
  private int userLevel;

  public virtual void  Start()
  {
    deadZoneIndex = MyJoystickModel.Register();
    Notif.getInstance().Add(this, ApplicationModel.ON_PLAYER_HEALTH_CHANGE);

  }

  public virtual void  OnGUI()
  {
    // The panel's right edge sits rightOffset (550) pixels left of the screen's right edge.
    Rect pixel = new Rect(Screen.width - textureBackground.width - rightOffset, 0, textureBackground.width, textureBackground.height);

    Rect healthGroup = pixel;
    healthGroup.x += 135;
    healthGroup.y += 30;
    // The group width sets the fill: at 40 percent with a 300-pixel texture the group is 120
    // pixels wide, and the full-size texture drawn inside it is clipped to that width.
    healthGroup.width = textureHealthBar.width * healthPercent * 0.01f;
    healthGroup.height = textureHealthBar.height;

    Rect levelRect = pixel;
    levelRect.x += 140;
    levelRect.y += 68;

    Rect points = levelRect;
    points.x += 210;

    GUI.DrawTexture(pixel, textureBackground);

    GUI.BeginGroup(healthGroup);
    GUI.DrawTexture(new Rect(0, 0, textureHealthBar.width, textureHealthBar.height), textureHealthBar);
    GUI.EndGroup();
    
    // The level is shown as currentAchievement + 1, so an achievement index of 0 displays level 1.
    userLevel = PlayerStats.Grab().currentAchievement + 1;
    GUI.Label(levelRect, userLevel.ToString(), textStyle);
    GUI.Label(points, ApplicationModel.PLAYER_POINTS.ToString(), textStyle);
  }




  public virtual void  OnPlayerHealthChange(Notification n)
{
    // Convert.ToSingle accepts any numeric payload, and a non-numeric one throws.
    healthPercent = System.Convert.ToSingle(n.data);
  }
}
