/*
 * Maps player health notifications to the opacity of a full-screen overlay through
 * DisplayTextureFullScreen.FadeTo, and fades the overlay out when a scene fade starts.
 */
using UnityEngine;
[RequireComponent(typeof(DisplayTextureFullScreen))]
[System.Serializable]
public class BloodOverlay : MonoBehaviour 
{

	
	DisplayTextureFullScreen comp;

	public virtual void  Start ()
	{
		comp = (DisplayTextureFullScreen)gameObject.GetComponent(typeof(DisplayTextureFullScreen));
        comp.guiDepth = 100;
		Notif.getInstance().Add(this, ApplicationModel.ON_PLAYER_HEALTH_CHANGE);
		Notif.getInstance().Add(this, ApplicationModel.ON_FADE_TO_SCENE);
	}
	
	
	public virtual void OnFadeToScene(Notification n)
	{
        comp.FadeTo( 0f);  
	}
	
	public virtual void OnPlayerHealthChange( Notification n)
	{
		float health = System.Convert.ToSingle(n.data);

		// Health 40 gives 0.6 and health 100 gives 0; Min caps the value at 1 once health falls
		// below zero.
		float value =  Mathf.Min(1f,(1f-health*0.01f));
        comp.FadeTo( value);  
	}

	

	
	
}
