/*
 * Slides a textured bar across the middle of the screen to announce goals. Start and each
 * achievement notification run ShowNextText, which reveals the bar with its text, waits sleepTIme
 * seconds and hides it again. Show and Hide start iTween value tweens that pass each new value to
 * onUpdatePercent, and OnGUI reads the resulting percent every frame.
 */
using System.Collections;
using UnityEngine;

//
// Progress Bar Behaviour
// uses texture to show how full something is
[System.Serializable]
public class AchivementBar : MonoBehaviour 
{
	public Texture2D texture;
   	public GUIStyle textStyle;
    private float percent;
    private string label=string.Empty;
 	public float sleepTIme = 10;
 	public float transitionTime = 1;
    
	public virtual void  Start ()
	{
		Notif.getInstance().Add(this,ApplicationModel.ON_ACHIEVEMENT);
		StartCoroutine(ShowNextText(I18n.Get("currentGoal")+I18n.Get(RewardModel.REWARD_ACHIEVEMENT[PlayerStats.instance.currentAchievement])));
	}
	
	
	public virtual void OnAchievement( Notification n)
	{
		StartCoroutine(ShowNextText(n.data as string));
	}
	
	
	public virtual IEnumerator ShowNextText(string text)
	{
		Show(text);
		yield return new WaitForSeconds(sleepTIme);
		Hide();
	}
	
	
    public virtual void OnGUI () {
        // The group is Screen.width*percent wide and clips the full-width texture, so the bar
        // uncovers from left to right: at 1024 wide and percent 0.5, only the left 512 pixels
        // show.
        GUI.BeginGroup(new Rect(0, Screen.height*0.5f-texture.height*0.5f, Screen.width * percent ,  texture.height));
        GUI.DrawTexture(new Rect(0, 0, Screen.width ,  texture.height), texture);
        GUI.Label(new Rect(0, 50+50, Screen.width, texture.height), label,textStyle);

        GUI.EndGroup();
    }
    
   
    
    public virtual void Show (string t)
    {
    	label = t;
    	iTween.ValueTo(this.gameObject,new Hashtable{{"from", percent},{"to", 1f}, {"easetype","easeInOutCubic"}, {"time",transitionTime}, {"onupdate","onUpdatePercent"}});
    }
    


   
    public virtual void Hide ()
    {
    	
    	iTween.ValueTo(this.gameObject,new Hashtable{{"from", percent},{"to", 0f}, {"easetype","easeInOutCubic"}, {"time",transitionTime}, {"onupdate","onUpdatePercent"}});
    }

    
    public virtual void onUpdatePercent (float value)
    {
    	percent = value;
    }


}
