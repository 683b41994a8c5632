/*
 * A credits popup that is hidden at Start and shown by enabling the component. OnEnable and
 * OnDisable set the shared POPUP_MODE flag, which the on-screen buttons check so they ignore input
 * while the popup is open.
 */
using UnityEngine;


[System.Serializable]
public class GUIGreetings : MonoBehaviour 
{
	public Texture2D back;
	public Texture2D logo;
	public GUIStyle textStyle;
	public GUIStyle textLeftStyle;
	public GUISkin mySkin;
	private float yOffset;
	string msg;
	
	public virtual void  OnDisable ()
	{

		ApplicationModel.POPUP_MODE = false;

	}
	
	
	
	
	
	public virtual void  OnEnable ()
	{

		ApplicationModel.POPUP_MODE = true;

	}




	public virtual void  Start ()
	{
		
		// OnEnable has already set POPUP_MODE to true; disabling here sets it back to false, so
		// the popup starts closed.
		show(false);
		Notif.getInstance().Add(this,ApplicationModel.ON_LOAD_NEXT_SCENE);
		yOffset = 200;
		msg ="Created and developed by Alex SAMPLE for personal learnings.\n";
		msg +="Special thx to : \n";
		msg +="- My girlfriend for encouragements and huge patience !\n";
		msg +="- "+I18n.Get("friendA")+" BROWN, Chris GREEN, "+I18n.Get("canard")+" WHITE, Dana BLACK, Evan GRAY for great game tips !\n";
		msg +="- "+I18n.Get("nounours")+" STONE for playtesting\n";
	}
	
	
	public virtual void OnLoadNextScene(Notification n)
	{
		print("OnLoadNextScene");
		// Destroying the object also runs OnDisable, which clears POPUP_MODE.
		Destroy(this.gameObject);
		
	}
	
	
	
	
	public virtual void OnGUI()
	{

		if (ApplicationModel.POPUP_MODE == false) return;

		GUI.BeginGroup(new Rect((Screen.width - back.width)*0.5f,(Screen.height - back.height)*0.5f, back.width,back.height));
		GUI.DrawTexture(new Rect(0, 0, back.width,back.height), back);
			GUI.BeginGroup(new Rect(180, 115, 950, 640));
				GUI.Label(new Rect(0, 10, 950, 30), "GREETINGS", textStyle);
				
					

				GUI.BeginGroup(new Rect(10, 30, 930, 440));
					GUI.DrawTexture(new Rect(0, 0, logo.width,logo.height), logo);
				GUI.EndGroup();

				// With yOffset at 200, the text sits at y 250 inside the inner group.
				GUI.Label(new Rect(70, yOffset+50, 350, 400), msg, textLeftStyle);
				// The skin is set here, so it applies to the two buttons drawn after it.
				GUI.skin = mySkin;
				if (GUI.Button (new Rect (200, 480, 220, 40), "VISIT WEBSITE"))
				{
					Application.OpenURL("http://studio-site.example");
				}
                if (GUI.Button(new Rect(10, 480, 140, 40), "OK")) show(false);
			GUI.EndGroup();

		GUI.EndGroup();


	}
	
    public virtual void Update()
    {
        // Update runs only while the component is enabled, so Escape closes the popup only when it
        // is open.
        if (Input.GetKeyDown(KeyCode.Escape)) show(false);

    }



	public virtual void  show (bool value)
	{
		this.enabled = value;
	}



	
	
}
