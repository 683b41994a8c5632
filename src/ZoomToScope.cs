/*
 * Draws a full-screen scope overlay, scaled and cropped with alpha blending, whenever ZoomIn has
 * been called more recently than ZoomOut.
 */
using UnityScript.Lang;
using UnityEngine;

[System.SerializableAttribute]
public class ZoomToScope : MonoBehaviour
{
	public Texture2D  graphic ;
	private bool  zoomed  =  false;
	
	public  virtual  void ZoomOut (  )  {
		zoomed = false;
	}
	
	public  virtual  void ZoomIn (  )  {
		zoomed = true;
	}
	
	public  virtual  void OnGUI (  )  {
		if ( zoomed   ==   true  )
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), graphic, ScaleMode.ScaleAndCrop, true);
		}
	}
}
