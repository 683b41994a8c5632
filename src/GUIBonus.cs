/*
 * Shows queued tip messages one at a time in a single-row strip, scrolling each one up into view
 * for two seconds. Show appends to log and starts ScrollToNext if it is idle. The coroutine tweens
 * currentY through UpdateScroll, and OnGUI draws the log rows offset by currentY.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class GUIBonus : MonoBehaviour 
{
	
    public GUIStyle leftTextStyle;
 	private GUIText guiTexte;
 	private float tweenDuration = 0.5f;
 	private Array log;
 	private int current = -1;
 	private int currentY;
 	private Color GUIColor = new Color(1f, 1f, 1f, 1f);
 	private int h = 40;
 	private bool isFadingAlpha;
 	private bool isRunning;
 	

	public virtual void  Start ()
	{
		Show(I18n.Get("tipFindWeapon"));
		Show(I18n.Get("tipRun"));
		Notif.getInstance().Add(this,ApplicationModel.ON_TIP);

	}
	
	
	private void OnTip( Notification n)
	{
		Show(n.data as string);
	}
	

	
	public virtual void  Show ( string t )
	{
		GUIColor = new Color(1f, 1f, 1f, 1f);
		// The || skips log.length while idle, so log is never read while still null; an idle start
		// resets log with an empty first entry.
		if (isRunning == false || log.length == 0) 
		{
			log = new Array(string.Empty);
			current = -1;
			currentY =  0;
		}
		log.Push(t);
		if (isRunning == false) StartCoroutine(ScrollToNext());
	}
	
	
	public virtual IEnumerator ScrollToNext()
	{
	
		isRunning = true ;
			
		while (true) 
		{
			
			if (this.enabled == false) yield return new WaitForSeconds(2);
			
			if (current <= log.length-2 ) 
			{


	    		current++; 
	    		// For example, with log ["", "a"] and current now 0, currentY tweens from 0 to
	    		// -40, moving "" out of the 40-high group and "a" into it; the last step scrolls
	    		// the final entry out and leaves the strip empty.
	    		iTween.ValueTo(this.gameObject,new Hashtable{{"from", -h*current},{"to",-h*(current+1)},{"time", tweenDuration}, {"onUpdate", "UpdateScroll"},{"easetype","easeOutCubic"}});
				
				// on montre le message un cours instant puis on plus rien
				if ( current == log.length-1) 
				{
					isRunning = false;
					yield break;
				}
				
				yield return new WaitForSeconds(2);
		    }   
		}
	}
	
	public virtual void  OnGUI ()
	{
		GUI.color = GUIColor;
		GUI.BeginGroup(new Rect(20, 115, Screen.width, h));
		for (int i = current ; i < log.length; i++) if (i >= 0) GUI.Label(new Rect(0, currentY+i*h, Screen.width,h), log[i] as string, leftTextStyle);	
		GUI.EndGroup();
	}
	
	
	public virtual void UpdateScroll( float value)
	{
		currentY = (int)value;
	}



}
