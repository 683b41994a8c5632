/*
 * Shows a level-select popup with Unity's immediate-mode GUI, one 920-pixel page per entry in
 * LevelModel's parallel arrays. Start initialises the model and hides the popup, so it appears
 * only after show(true). A locked level offers a buy button that swaps to the store. An unlocked
 * level records its game id and runs startLevel, which stops drawing, tweens the camera field of
 * view through OnUpdate and passes the scene name to a fade transition. SlideTo tweens the scroll
 * offset through SlidePercentage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUILevelSelect : MonoBehaviour 
{	
	public Texture2D back;
	public GUIStyle buttonStyle;
	public GUIStyle arrowStyle;
	public GUIStyle titleStyle;
	public GUIStyle textStyle;
	public GUIStyle priceStyle;
	public GUIStyle sliderStyle;
	public FXInterface sound;
	public MusicPlayer music;
	public GUIStyle sliderButtonStyle;
	public Font font;
	public GUISkin scollView;
	public GUIStore store;
	
	private float langPosX;
	private bool isLangEnglish = true;
	private PlayerStats playerStats;
	private Vector2 scrollPosition = Vector2.zero;
	private bool displayGUI = true;
	private int currentPosition;
	
	public void OnDisable()
	{
		print("GUI level OnDisable");
		ApplicationModel.POPUP_MODE = false;
	}

	/// <summary>
	/// POPUP_MODE is set here and cleared in OnDisable, so it follows the object's active state.
	/// </summary>
	public void OnEnable()
	{
		ApplicationModel.POPUP_MODE = true;
		playerStats = PlayerStats.Grab();
	}
	
	public void Start()
	{
		LevelModel.init();
		show(false);
	}
	
	public void OnGUI ()
	{	
		if(!displayGUI){
			return;
		}
		// Centres the background texture on screen, then shifts it 20 pixels down.
		GUI.BeginGroup(new Rect((Screen.width - back.width) * 0.5f, (Screen.height - back.height) * 0.5f + 20, back.width, back.height));		
		GUI.DrawTexture(new Rect(0,0, back.width, back.height), back);	
		GUI.BeginGroup( new Rect(185,95,1200,600));

			GUI.skin = scollView;
			int nb = LevelModel.LEVELS_NAMES.Length;
			int currentIncrement = 0;
			int width = 920;
			// Content width is one page per level, e.g. 3 levels give 2760 pixels inside a
			// 920-pixel viewport.
			scrollPosition = GUI.BeginScrollView (
				new Rect (7, 0, width, 700),
				scrollPosition, 
				new Rect(0, 0, width*nb, 400));
			for (int i = 0; i < nb; i++)
			{
				CreateLevelItem(i+currentIncrement, i*width, 0, width);
			}
				
			GUI.EndScrollView();
			if (GUI.Button(new Rect(10, 490, 140, 40), I18n.Get("btBack"))) {
				sound.PlayButton2();
				show (false);
			}
		GUI.EndGroup();
		GUI.EndGroup();
	}
	
	public virtual void CreateLevelItem(int id,  float posX, float posY, float width)
	{
		GUI.BeginGroup(new Rect(posX, posY, width, 540));
		GUI.Label(new Rect(0, 24, width, 30), LevelModel.LEVELS_NAMES[id], titleStyle);
		// The thumbnail is drawn at its own pixel size.
		Texture tex = (Texture)Resources.Load("levels/"+LevelModel.LEVELS_BIG_THUMBS[id]);
		GUI.DrawTexture(new Rect(0,45,tex.width, tex.height), tex);
		GUI.Label(new Rect(400, 55, 500, 130), I18n.Get(LevelModel.LEVELS_DETAILS[id]), textStyle);		
		
		print(I18n.Get(LevelModel.LEVELS_DETAILS[id]));
	
		// unlockedLevels shares the level index, so it needs at least as many entries as
		// LEVELS_NAMES.
		if(!PlayerStats.instance.unlockedLevels[id])
		{
			GUI.Label(new Rect(220,450, 500, 110),I18n.Get("price")+" : "+LevelModel.LEVELS_POINTS[id]+" POINTS",priceStyle);
			GUI.Label(new Rect(220,470, 500, 110),I18n.Get("or")+" : "+LevelModel.LEVELS_PRICE[id]+".00$",priceStyle);
			if (GUI.Button(new Rect(770, 450, 140, 40), I18n.Get("buy"))) {
				show (false);
				store.show(true);
			}			
		}
		else if (GUI.Button(new Rect(770, 490, 140, 40), I18n.Get("btPlay"))) {
			ApplicationModel.CURRENT_LEVEL_GAME_ID = LevelModel.LEVELS_GAME_ID[id];
			StartCoroutine(startLevel(LevelModel.LEVELS_SCENES[id]));
		}	
		GUI.EndGroup();
	}
	
	public void Update()
	{
		// Escape hides this popup and opens the store.
		if(Input.GetKeyDown(KeyCode.Escape)){
			show(false);
			store.show(true);
		}
	}
	
	public virtual void show(bool value)
	{
		// Deactivating the object triggers OnDisable.
		this.gameObject.SetActive(value);
	}
	private Camera thecamera;
	public virtual IEnumerator startLevel(string name) {
		
		// With displayGUI false, OnGUI returns at once, so no buttons are drawn during the
		// transition.
		displayGUI = false;
		thecamera = (Camera)FindObjectOfType(typeof(Camera));
		if (music) music.FadeOut(1.5f);
		if (sound) sound.PlaySwish2();
		// Tweens from the current field of view to 168 over 1.3 seconds, calling OnUpdate with
		// each value.
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from",
			thecamera.fieldOfView,
			"to",
			168,
			"time",
			1.3f,
			"easetype",
			"easeInBack",
			"OnUpdate",
			"OnUpdate"
			)
		);
		Notif.getInstance().Dispatch(this,ApplicationModel.ON_LOAD_NEXT_SCENE);
		// The fade starts 0.3 seconds after the zoom begins.
		yield return new WaitForSeconds(0.3f);
		
		GameObject fadeInTransition = GameObject.Find("FadeInLoading");
		DisplayTextureFullScreen com = ((DisplayTextureFullScreen)fadeInTransition.GetComponent(typeof(DisplayTextureFullScreen)));
		com.loadLevelAtTheEnd = name;
		// Starting the coroutine on that component makes it the coroutine's owner.
		com.StartCoroutine(com.Play());
		
	}
	
	public virtual void OnUpdate(float value)
	{
		thecamera.fieldOfView=value;
	}

	public virtual void SlideTo(int position)
	{
		sound.PlaySwish1();
		iTween.Stop(this.gameObject);
		// Target offset matches the page width, e.g. position 2 gives 1840.
		iTween.ValueTo(gameObject, iTween.Hash (
			"from", scrollPosition.x,
			"to", position*920,
			"time", 1f,
			"easetype", iTween.EaseType.easeInOutExpo,
			"onupdate", "SlidePercentage"
        ));
	}
	
	public virtual void SlidePercentage(float p)
	{
		// Gets the tweened pixel offset, not a fraction, and keeps the vertical scroll at 0.
		scrollPosition = new Vector2(p,0);
	}
}
