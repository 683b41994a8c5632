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
	
	private bool radiobuttonFRPrevious = true;	
	private bool radiobuttonENPrevious = false;	
	private bool radiobuttonFR = true;	
	private bool radiobuttonEN ;		
	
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
		
		StartCoroutine(show(false));
		Notif.getInstance().Add(this,ApplicationModel.ON_LOAD_NEXT_SCENE);
	}

	public void OnLoadNextScene(Notification n)
	{
		print("OnLoadNextScene");
		// Runs on ON_LOAD_NEXT_SCENE, registered in Start.
		Destroy(this.gameObject);
	}
	
	public virtual void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			StartCoroutine(show(false));
	}
	
	public virtual IEnumerator show(bool value)
	{
		// When disabled, the loop ends at its next check, within half a second.
		this.enabled = value;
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
