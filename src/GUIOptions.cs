/*
 * Lets the player edit sound, music, stick sensitivity, gyroscope, language and username settings.
 * OnEnable copies the stored values from PlayerStats into local fields, OnGUI lets the controls
 * change those copies each frame, and OK writes them back and calls PlayerStats.Save. The show
 * coroutine turns the component on or off and, while it is on, broadcasts the music slider value.
 * Start waits for a language, syncs the language buttons, hides the panel and registers for
 * ON_LOAD_NEXT_SCENE, whose handler destroys this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUIOptions : MonoBehaviour
{
	public Texture2D back;
	public GUIStyle textStyle;
	public GUIStyle textLeftStyle;
	public GUIStyle errorStyle;
	public GUISkin mySkin;
	
	private bool checkbox = true;
	
	/// <summary>
	/// The Previous fields keep the last applied state of the radio buttons, so OnGUI applies a
	/// language change once per click and not on every frame.
	/// </summary>
	private bool radiobuttonFRPrevious = true;	
	private bool radiobuttonENPrevious = false;	
	private bool radiobuttonFR = true;	
	private bool radiobuttonEN ;		
	
	/// <summary>
	/// These are working copies; they reach playerStats only when OK is pressed, though musicSlider
	/// is also broadcast while the panel is shown.
	/// </summary>
	float soundSlider = 1;
 	float musicSlider = 1;
	float sensSlider = 0.5f;
	float gyro = 0;

	string login=string.Empty;
	string error= string.Empty;
	
	private PlayerStats playerStats;
	
	public void OnDisable()
	{
		ApplicationModel.POPUP_MODE = false;
	}
	
	public void OnEnable()
	{
		ApplicationModel.POPUP_MODE = true;
		playerStats = PlayerStats.Grab();
		login = playerStats.username;
		// The gyroscope flag is held as a float, 1 for on and 0 for off.
		gyro = playerStats.useGyroscope==true?1:0;
		sensSlider = playerStats.joystickSensibility;
		musicSlider = playerStats.musicVolume;
		soundSlider = playerStats.fxVolume;
	}
	
	public virtual IEnumerator Start()
	{
		// Waits one frame at a time until I18n.currentLang is set before syncing the language
		// buttons.
		while(true){
			Debug.Log("I18n.currentLang  "+I18n.currentLang);
			yield return null;
			if(I18n.currentLang!=string.Empty){
				break;
			}
		}
		bool isFR = I18n.currentLang == I18n.FR;
		radiobuttonFR = radiobuttonFRPrevious = isFR;
		radiobuttonEN = radiobuttonENPrevious = !isFR;
		
		// show(false) disables this component, which runs OnDisable and clears POPUP_MODE until
		// the panel is shown again.
		StartCoroutine(show(false));
		Notif.getInstance().Add(this,ApplicationModel.ON_LOAD_NEXT_SCENE);
	}

	public void OnLoadNextScene(Notification n)
	{
		print("OnLoadNextScene");
		// Runs on ON_LOAD_NEXT_SCENE, registered in Start.
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// The settings as they are now; the language changes at once, OK keeps the rest.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.BeginGroup(new Rect((Screen.width - back.width)*0.5f,(Screen.height - back.height)*0.5f, back.width,back.height));
		GUI.DrawTexture(new Rect(0, 0, back.width,back.height), back);
			GUI.BeginGroup(new Rect(180, 115, 950, 640));
				GUI.Label(new Rect(0, 10, 950, 30), I18n.Get("options"), textStyle);
				GUI.Label(new Rect(0, 60, 300, 30), I18n.Get("optSound"), textLeftStyle);
				soundSlider = GUI.HorizontalSlider(new Rect(320, 65, 400, 30), soundSlider, 0, 1);
				GUI.Label(new Rect(0, 110, 300, 30), I18n.Get("optMusic"), textLeftStyle);
				musicSlider = GUI.HorizontalSlider(new Rect(320, 115, 400, 30), musicSlider, 0, 1);
				GUI.Label(new Rect(0, 160, 300, 30), I18n.Get("optSensitivity"), textLeftStyle);
				sensSlider = GUI.HorizontalSlider(new Rect(320, 165, 400, 30), sensSlider, 0, 1);
				gyro = GUI.Toggle(new Rect(320, 210, 400, 30), gyro == 1, I18n.Get("optGyroscope")) ? 1 : 0;

				// Radio buttons: a click selects one and clears the other.
				GUI.Label(new Rect(0, 260, 300, 30), I18n.Get("optLanguage"), textLeftStyle);
				// A clicked Toggle returns the opposite of the value passed in, so the inequality
				// detects the click; clicking an already selected button sets it true again, so
				// one button always stays selected.
				if (GUI.Toggle(new Rect(320, 260, 190, 30), radiobuttonFR, "Français") != radiobuttonFR) { radiobuttonFR = true; radiobuttonEN = false; }
				if (GUI.Toggle(new Rect(530, 260, 190, 30), radiobuttonEN, "English") != radiobuttonEN) { radiobuttonEN = true; radiobuttonFR = false; }
				if (radiobuttonFR != radiobuttonFRPrevious || radiobuttonEN != radiobuttonENPrevious)
				{
					radiobuttonFRPrevious = radiobuttonFR;
					radiobuttonENPrevious = radiobuttonEN;
					// langPref changes in playerStats here, but the only PlayerStats.Save call in
					// this class is under OK.
					playerStats.langPref = radiobuttonFR ? I18n.FR : I18n.EN;
					I18n.SetLang(playerStats.langPref);
				}

				GUI.Label(new Rect(0, 310, 300, 30), I18n.Get("optUsername"), textLeftStyle);
				login = GUI.TextField(new Rect(320, 305, 400, 40), login);
				if (GUI.Button(new Rect(400, 480, 140, 40), "OK"))
				{
					playerStats.fxVolume = soundSlider;
					playerStats.musicVolume = musicSlider;
					playerStats.joystickSensibility = sensSlider;
					playerStats.useGyroscope = gyro == 1;
					playerStats.username = login;
					PlayerStats.Save();
					StartCoroutine(show(false));
				}
			GUI.EndGroup();
		GUI.EndGroup();
	}

	public virtual void Update()
	{
		// Escape closes without copying the working values back; the next OnEnable reloads them
		// from playerStats.
		if(Input.GetKeyDown(KeyCode.Escape))
			StartCoroutine(show(false));
	}
	
	public virtual IEnumerator show(bool value)
	{
		// When disabled, the loop ends at its next check, within half a second.
		this.enabled = value;
		// With false the coroutine ends right after disabling and dispatches nothing.
		if(value==true)
		while(this.enabled==true)
		{
			// While shown, the music volume is broadcast every 0.5 seconds.
			yield return new WaitForSeconds(0.5f);
			Notif.getInstance().Dispatch(this, ApplicationModel.ON_MUSIC_VOLUME_CHANGED, musicSlider);
			print("ON_MUSIC_VOLUME_CHANGED"+musicSlider);
		}
	}
}
