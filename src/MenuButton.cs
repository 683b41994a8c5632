/*
 * Draws a menu texture and, when a finger goes down in the bottom-left touch rectangle, dispatches
 * ON_GAME_PAUSE with true. OnGUI also records the drawn rectangle in MyJoystickModel.deadRects at
 * deadZoneIndex as a dead zone.
 */
using UnityEngine;

[System.Serializable]
public class MenuButton : MonoBehaviour
{
	public   Texture2D texture;
	private GUITexture gui;
	private Rect guiRect;
	private int deadZoneIndex;
	private Finger finger;
	
	public virtual void  Start()
	{
		// The touch area is a 110 by 80 box placed 20 pixels from the left and bottom edges.
		guiRect = new Rect(20, Screen.height - 20 - 80, 110, 80);
		finger = new Finger();
	}
		
	public virtual void  OnGUI()
	{
		GUI.depth = 1;
		Rect rect = new Rect(0, 0, texture.width, texture.height);
		GUI.DrawTexture(rect, texture);
		MyJoystickModel.deadRects[deadZoneIndex] = rect;
	}	
	
	public virtual void  Update()
	{
		finger.Update(guiRect);
		if (finger.isDown)
	   {
	       displayPauseMenu();
	   }
	} 	
	
	public virtual void  displayPauseMenu()
  {
    Notif.getInstance().Dispatch(this, ApplicationModel.ON_GAME_PAUSE, true);
  }
}
