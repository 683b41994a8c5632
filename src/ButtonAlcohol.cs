/*
 * Draws the alcohol button with its remaining count, and on a press spends one unit and dispatches
 * ON_CLICK_ALCOHOL. Update rebuilds the hit rect and passes it to finger, and OnGUI draws that
 * same rect with its y flipped.
 */
using UnityEngine;
[RequireComponent(typeof(GUITexture))]
[System.Serializable]
public class ButtonAlcohol : MonoBehaviour {

	public Texture2D texture;
	public GUIStyle customStyle;

 	private Rect guiRect;
 	private Finger finger;
	
	
	public virtual void  Start ()
	{
		transform.position = Vector2.zero;
		finger = new Finger();
	}
	
	public virtual void OnGUI()
	{
		if (ApplicationModel.PLAYER_ALCOHOL_REMAINING < 1) return;

		Rect r = guiRect;
		// Flips y from the bottom-based hit rect: on a 768-high screen, guiRect.y of 498 and a
		// 64-high texture give 206 from the top.
		r.y = Screen.height-guiRect.y-texture.height;
		GUI.DrawTexture(r,texture);
		r.x+=55;
		r.y+=40;
		GUI.Label(r,"x"+ApplicationModel.PLAYER_ALCOHOL_REMAINING,customStyle);
	}

	
	public virtual void Update ()
	{

		
		
		if (ApplicationModel.PLAYER_ALCOHOL_REMAINING < 1 || ApplicationModel.POPUP_MODE == true) return;
		
		guiRect = new Rect (20,Screen.height-270,texture.width,texture.height);
        finger.Update(guiRect);
	
    		       
    	if ( finger.isDown && !ApplicationModel.ALCOHOL_MODE) {
                ApplicationModel.PLAYER_ALCOHOL_REMAINING--;
                
                Notif.getInstance().Dispatch(this, ApplicationModel.ON_CLICK_ALCOHOL);
    		} 

	}
	
	

	

	
	
}
