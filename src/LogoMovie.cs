/*
 * Plays a full-screen frame animation by loading numbered textures from Resources, looping from
 * start to end with a new frame every speed seconds. Play restarts PlayAnim forever. Each PlayAnim
 * loads one frame, advances the counter and waits, and OnGUI draws the most recently loaded frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LogoMovie : MonoBehaviour
{
	public string path = "blood/400";
	public int start = 1;
	public int end = 25;
	private float speed = 0.1f;

	private int current;
	private Rect pixel;
	private Texture2D tex;
		
	public virtual void  Start()
	{
		pixel = new Rect( 0, 0, Screen.width, Screen.height );
		current = start;
		StartCoroutine(Play());
	}
	
	public virtual IEnumerator Play()
{
		while (true)
		{
			yield return StartCoroutine("PlayAnim");
		}
	}

	public virtual IEnumerator PlayAnim()
{
		string filename = current.ToString();
		// Single-digit numbers are zero-padded, so frame 3 with the default path loads
		// "blood/40003".
		if (filename.Length == 1)  filename = "0" + (filename);
		tex = (Texture2D) Resources.Load(path + filename);
		print("name " + path + filename + " time = " + Time.time);
		
		print("tex " + tex);
		print("pixel " + pixel);
		
		current++;
		// After frame end (25) the counter wraps back to start (1).
		if (current > end)  current = start;
		
		yield return new WaitForSeconds(speed);
	}
	
	public virtual void  OnGUI()
	{
		GUI.DrawTexture( pixel, tex , ScaleMode.ScaleAndCrop, true );
  }
}
