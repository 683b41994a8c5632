/*
 * Draws a texture centred on the screen; the rect is computed once in Start, so a later resolution
 * change does not recentre it.
 */
using UnityEngine;

[System.Serializable]
public class Crosshair : MonoBehaviour 
{
	
	public Texture2D crosshairTexture;
	public Rect position ;
	
	public virtual void  Start ()
	{
	  position = new Rect((Screen.width - crosshairTexture.width) / 2, (Screen.height - crosshairTexture.height) / 2, crosshairTexture.width, crosshairTexture.height);
	}
	
	public virtual void  OnGUI ()
	{
		GUI.DrawTexture(position, crosshairTexture);
	}



}
