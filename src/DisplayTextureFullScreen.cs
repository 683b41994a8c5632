/*
 * Draws a full-screen texture whose tint and alpha are driven by iTween, either as a scene
 * transition or as an overlay faded to chosen levels. Play runs the optional fade-in and fade-out,
 * then loads loadLevelAtTheEnd or destroys its GameObject. Play is started after a delay in Start
 * or by ON_FADE_TO_SCENE. FadeTo lets other components set a target alpha directly. Nothing is
 * drawn until started is set, and once it is set, Play returns at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DisplayTextureFullScreen : MonoBehaviour 
{
	public Texture2D graphic;
 	public int guiDepth;
    private Color fadeOutGUIColor = new Color(1f, 1f, 1f, 1f);
    private Color fadeInGUIColor = new Color(0f, 0f, 0f, 0f);
  

    private Color GUIColor;
	private bool started = false;
	
	

		public float autoLaunchDelay=-1.0f;
		public float tweenDuration = 2.0f;
		public float pauseDuration = 1.4f;
		public bool useFadeIn = false;
		public bool useFadeOut = false;
		public string loadLevelAtTheEnd = "";
        public MusicPlayer music;
		public bool staticBackground = false;
		public bool debug =false;



    public virtual void OnGUI()
    {
        GUI.depth = guiDepth;
        if (started==true)
        {
			
			// Fades
			GUI.color = GUIColor;
			// Graphics. Support scaling by using the Unity ScaleMode.ScaleAndCrop scaleMode.
			if(graphic) {
				if (debug) print("DEBUG FADE GUIColor"+GUIColor.a);
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), graphic, ScaleMode.ScaleAndCrop, true);
			}
        }

    }

    public virtual IEnumerator Start()
    {
        if (debug) print("DEBUG FADE ");
        if (useFadeIn==true) Notif.getInstance().Add(this,ApplicationModel.ON_FADE_TO_SCENE);

        // A negative autoLaunchDelay leaves Play to a notification; a delay of 0.01 seconds or
        // less plays on the first frame without waiting.
        if (autoLaunchDelay >= 0)
        {
            
            if ( autoLaunchDelay > 0.01f) yield return new WaitForSeconds(autoLaunchDelay);
            StartCoroutine(Play());
        }

        if (staticBackground==true) {
            GUIColor = fadeOutGUIColor;
            started = true;
        }

    }

	public virtual void OnFadeToScene(Notification n)
	{
		// A BloodOverlay beside a non-fade instance hears this too: only the fade-in plays it.
		if (useFadeIn == false) return;
		loadLevelAtTheEnd = n.data as string;
        StartCoroutine(Play());
	}
	
	
	

    public virtual IEnumerator Play()
    {
        if (started == true) yield break;

        // FadeIn
        if (useFadeIn == true) {

            GUIColor = fadeInGUIColor;
            started = true;
            PlayFadeIn();
            // The texture holds for pauseDuration after the tween ends, then is set to opaque
            // white.
            yield return new WaitForSeconds(tweenDuration + pauseDuration);
            GUIColor = fadeOutGUIColor;
        }

        // FadeOut
        if (useFadeOut == true) {

            GUIColor = fadeOutGUIColor;
            started = true;
            PlayFadeOut();
            yield return new WaitForSeconds(tweenDuration);
            GUIColor = fadeInGUIColor;
            LoadLevel();
                  
        } else LoadLevel();
    }

    
    public virtual void FadeTo( float value)
    {
    	// Setting started lets OnGUI draw the overlay, and it also makes any later Play return
    	// without running.
    	started = true;
        iTween.ValueTo(this.gameObject,new Hashtable{{"from", GUIColor.a},{"to",value}, {"time", tweenDuration},  {"onUpdate", "UpdateAlpha"}, {"easetype", "easeInOutBack"}});
    }
    
    public virtual void PlayFadeIn()
    {
        if (music != null) music.FadeOut(1.5f);
        iTween.ValueTo(this.gameObject,new Hashtable{{"from", 0f},{"to", 3f}, {"time", tweenDuration},  {"onUpdate", "UpdateAlpha"}, {"easetype", "easeInOutBack"}});
    }


    public virtual void PlayFadeOut()
    {
        iTween.ValueTo(this.gameObject,new Hashtable{{"from", 1f},{"to", 0f}, {"time", tweenDuration},  {"onUpdate", "UpdateAlpha"}, {"easetype", "easeInOutBack"}});
    }

    public virtual void UpdateAlpha( float alpha)
    {
        // The alpha is written to the RGB channels too, so the texture darkens toward black as it
        // turns transparent.
        GUIColor = new Color(alpha, alpha, alpha, alpha);
    }
	
    public virtual void LoadLevel()
    {
        print("Load level "+loadLevelAtTheEnd);
    
        // An empty name destroys the whole GameObject instead of loading a level.
        if(loadLevelAtTheEnd != "") Application.LoadLevel(loadLevelAtTheEnd);
        else
		{
			if (debug) print("DEBUG FADE DESTROY !");
            Destroy(this.gameObject);
		}
    }

	
	

    
}
