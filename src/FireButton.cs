/*
 * Draws a fire button and dispatches ON_CLICK_FIRE on every Update frame while it is held. Input
 * is skipped in popup mode or when CURRENT_WEAPON_ID is negative, but the button is still drawn.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[System.Serializable]
public class FireButton : MonoBehaviour 
{
	public Texture2D texture;
	private bool isFiring;
	
 	private Rect guiRect;

 	private Finger finger;
	public virtual void  Start ()
	{
		finger = new Finger();
		
		transform.position = Vector2.zero;
	}
	
	
	public virtual void  OnGUI ()
	{
		Rect r = guiRect;
		r.y = Screen.height-guiRect.y-texture.height;
		GUI.DrawTexture(r,texture);
	}
	
	
	public virtual void Update ()
	{
		if (ApplicationModel.POPUP_MODE == true) return;
		if (ApplicationModel.CURRENT_WEAPON_ID < 0) return;
		  
		// The hit rect is rebuilt each frame, so it follows changes in screen size.
		guiRect = new Rect ( (Screen.width-texture.height-130),150,texture.width,texture.height);
        finger.Update(guiRect);
    		       
    	if ( finger.isHolding) {
                isFiring = true;
                Notif.getInstance().Dispatch(this, ApplicationModel.ON_CLICK_FIRE);
    		} 
    
        if (finger.isUp) {
                isFiring = false;
		} 
	}
	

}
