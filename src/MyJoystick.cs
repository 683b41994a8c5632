/*
 * Turns one finger into an on-screen joystick output between -1 and 1 on each axis. Update claims
 * touches that land in its touch-pad rectangle (outside the dead rects of MyJoystickModel) or on
 * its GUITexture, and tells every other joystick to ignore that finger. In touch-pad mode it then
 * measures the drag from where that finger went down. OnGUI draws the background pad, parked in a
 * bottom corner when idle and centred on the finger while held. All instances share one static
 * list, built on the first Update and rebuilt after any Disable.
 */
using UnityScript.Lang;
using UnityEngine;

[System.SerializableAttribute]
[RequireComponent(typeof(UnityEngine.GUITexture))]
public class MyJoystick : MonoBehaviour
{
	/// <summary>
	/// Shared by all joysticks so each can mark the others' fingers as taken.
	/// </summary>
	[System.NonSerializedAttribute]
	private static MyJoystick[] joysticks ;
	[System.NonSerializedAttribute]
	private static bool enumeratedJoysticks  =  false;
	
	//Normalize output to either -1 or 1
	public bool  normalize = false;
	public Vector2  position;
	
	/// <summary>
	/// Finger id claimed by another joystick, skipped here; -1 means none.
	/// </summary>
	private int  alreadyLatchedFingerId  =  -1;

	// Was the joystick touched the last time?
	private int  lastFingerId  =  -1;
	
	// The position the finger initially was. Only good if touchPad is true

	private Vector2  fingerDownPos ;
	public bool  touchPad  =  false;
	public bool  touchPadDebug  =  false;
	public Texture2D  touchPadTexture ;
	public Color  touchPadColor  =  new Color(1.0f, 0.0f, 0.0f, 0.3f);
	public Rect  touchPadRect ;
	public bool  touchPadFullSide  =  true;
	public bool  touchPadIsLeft  =  true;
	private GUITexture  joystickGui ;
	public float  joystickRadius  =  50f;
	public Texture2D  joystickTexture ;
	public Texture2D  joystickBackgroudUpTexture ;
	public Texture2D  joystickBackgroudDownTexture ;
	public Vector2  joystickBackgroudPositionFromBottom ;
	private Rect  joystickBackgroudRect ;

	public virtual void OnGUI()
	{
		GUI.color = touchPadColor;
		if (touchPadFullSide == true && touchPadIsLeft == true)
		{
			// When filling a side, the pad covers half the screen's width and all its height; on
			// the left side, x keeps whatever value it already has.
			touchPadRect.width = Screen.width * 0.5f;
			touchPadRect.height = Screen.height;
		}
		if (touchPadFullSide == true && touchPadIsLeft == false)
		{
	
			touchPadRect.x = Screen.width * 0.5f;
			touchPadRect.width = Screen.width * 0.5f;
			touchPadRect.height = Screen.height;
			}
		
		if(touchPadDebug == true)
		GUI.DrawTexture(touchPadRect, touchPadTexture);
		
		
		if (IsFingerDown() == false)
		{
		// The idle spot is measured from the bottom corner on the joystick's side; on the right,
		// with a 960-pixel screen, a 128-pixel texture and an offset of 40, x is 960 - 128 - 40 =
		// 792.
		joystickBackgroudRect.x = 	touchPadIsLeft == true ? joystickBackgroudPositionFromBottom.x : Screen.width - joystickBackgroudDownTexture.width - joystickBackgroudPositionFromBottom.x ;
		// GUI y runs downward, so the offset from the bottom is subtracted from the screen height.
		joystickBackgroudRect.y = Screen.height - joystickBackgroudDownTexture.height - joystickBackgroudPositionFromBottom.y;
		}

		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		GUI.DrawTexture(joystickBackgroudRect, IsFingerDown()==true? joystickBackgroudDownTexture :joystickBackgroudUpTexture);
	}

	
	public virtual void Start()
	{
		// The background is sized from the pressed texture, which the idle placement also uses.
		joystickBackgroudRect.width = joystickBackgroudDownTexture.width;
		joystickBackgroudRect.height = joystickBackgroudDownTexture.height;

		joystickGui = (GUITexture)GetComponent(typeof(GUITexture));
		joystickGui.texture = joystickTexture;
		// Centres the thumb texture on the transform, which is then moved to the origin so the
		// inset acts as plain pixel coordinates.
		joystickGui.pixelInset = new Rect(-joystickTexture.width * 0.5f, -joystickTexture.height * 0.5f, 
			                                joystickTexture.width, joystickTexture.height);
		
		transform.position = Vector2.zero;
	}
	
	
	public virtual void  OnEndGame()
	{
		Disable();
	}
	
	
	public virtual void  Disable()
	{
		// Clearing the flag makes the next Update on any joystick rebuild the shared list.
		gameObject.active = false;
		enumeratedJoysticks = false;
	}
	
	
	public virtual void  ResetJoystick()
	{
		lastFingerId = -1;
		alreadyLatchedFingerId = -1;
		position = Vector2.zero;
		fingerDownPos = Vector2.zero;
		// Hides the thumb graphic by zeroing its alpha; a new touch sets it back to 1.
		Color color = joystickGui.color;
		color.a = 0f;
		joystickGui.color = color;
	}
	

	public virtual bool IsFingerDown()
	{
		// True while this joystick is tracking a finger.
		return (lastFingerId != -1);
	}
	
	
	public virtual void  LatchedFinger( int fingerId )
	{
		alreadyLatchedFingerId = fingerId;
	}
	
	
	public virtual void  Update()
	{
		// Collects every joystick once; Disable resets the flag so the list is rebuilt.
		if (!enumeratedJoysticks)
		{
			joysticks = (MyJoystick[])FindObjectsOfType(typeof(MyJoystick)) ;
			enumeratedJoysticks = true;
		}
		int count = Input.touchCount;
		if (count == 0)
		{
			// With no touches at all, the tracked finger, the latched finger and the output are
			// all cleared.
			ResetJoystick();
		}
		else
		{
			for( int i = 0; i < count; i+=1 )
			{
				Touch touch = Input.GetTouch(i);
				bool shouldLatchFinger = false;
				// Fingers already claimed by another joystick are ignored.
				if (alreadyLatchedFingerId == touch.fingerId)
				{
					continue ;
				}
				if (touchPad && touchPadRect.Contains(touch.position))
				{
					
					// Touches on a dead rect such as a GUI button do not start the joystick.
					if (this.IsHittingGUIButton(touch.position) == false)
						shouldLatchFinger = true;

				}
				else if (joystickGui.HitTest(touch.position))
				{
					shouldLatchFinger = true;
				}

				/************* we got a new touch happening*/
				if (shouldLatchFinger)
				{
					// A finger other than the one already tracked takes over, so a second finger
					// in the area replaces the first.
					if (IsFingerDown() == false || (lastFingerId != touch.fingerId))
					{
						//A new touch
						Color color = joystickGui.color;
						color.a = 1f;
						joystickGui.color = color;
						if (touchPad)
						{
							lastFingerId = touch.fingerId;
							fingerDownPos = touch.position;
							// Centres the background pad on the touch point.
							joystickBackgroudRect.x = fingerDownPos.x - (joystickBackgroudRect.width * 0.5f);
							// Touch y grows upward but GUI y grows downward, hence the flip
							// against the screen height.
							joystickBackgroudRect.y = Screen.height - fingerDownPos.y - (joystickBackgroudRect.height * 0.5f);
						}
						lastFingerId = touch.fingerId;
					
						// Marks this finger as taken on every other joystick so it drives only
						// this one.
						foreach ( MyJoystick other in joysticks )
						{

							if (other != this)
							{
								other.LatchedFinger(touch.fingerId);
							}
						}
					}
				}
				if (lastFingerId == touch.fingerId)
				{
					if (touchPad)
					{
						// Offset from the down point divided by half the pad size, then clamped;
						// with a 480-pixel-wide pad, a finger moved from x 100 to 220 gives 120 /
						// 240 = 0.5.
						position.x = Mathf.Clamp((touch.position.x - fingerDownPos.x) / (touchPadRect.width * 0.5f), - 1f, + 1f);
						position.y = Mathf.Clamp((touch.position.y - fingerDownPos.y) / (touchPadRect.height * 0.5f), - 1f, + 1f);
						float dist = Vector2.Distance(touch.position, fingerDownPos);
						float xOffset = 0f;
						float yOffset = 0f;
						float xNew = 0f;
						float yNew = 0f;
						// Past joystickRadius the thumb stops on the circle around the down point:
						// down at (100,100) and finger at (180,160) give distance 100 and offsets
						// (-80,-60), scaled by 50/100 to (-40,-30), so the thumb centre sits at
						// (140,130).
						if (dist > joystickRadius)
						{
							xOffset = fingerDownPos.x - touch.position.x;
							yOffset = fingerDownPos.y - touch.position.y;
							xNew = joystickRadius / dist * xOffset;
							yNew = joystickRadius / dist * yOffset;
							Rect pixelInset = joystickGui.pixelInset;
							pixelInset.x = fingerDownPos.x - xNew - joystickTexture.width * 0.5f;
							joystickGui.pixelInset = pixelInset;
							Rect pixelInset1 = joystickGui.pixelInset;
							pixelInset1.y = fingerDownPos.y - yNew - joystickTexture.height * 0.5f;
							joystickGui.pixelInset = pixelInset1;
						}
						else
						{
							// Inside the radius the thumb follows the finger directly.
							Rect pixelInset2 = joystickGui.pixelInset;
							pixelInset2.x = touch.position.x - joystickTexture.width * 0.5f;
							joystickGui.pixelInset = pixelInset2;
							Rect pixelInset3 = joystickGui.pixelInset;
							pixelInset3.y = touch.position.y - joystickTexture.height * 0.5f;
							joystickGui.pixelInset = pixelInset3;
						}
					}

					// Lifting or cancelling the tracked finger resets the whole joystick,
					// including the latched-finger marker.
					if ((touch.phase ==TouchPhase.Canceled ) || touch.phase ==TouchPhase.Ended)
					{
						
						ResetJoystick();
					}
				}
			}
		}
		
		if (normalize)
		{
			// Each moved axis becomes -1 or 1; an axis at rest stays 0.
			position.x = System.Math.Sign(position.x);
			position.y = System.Math.Sign(position.y);
		}
	}

	bool IsHittingGUIButton (Vector2 p)
		{
			// Touch y grows upward while the dead rects use GUI coordinates, so y is flipped
			// before testing.
			p.y = Screen.height - p.y;
			foreach (Rect deadRect in MyJoystickModel.deadRects) {
				if (deadRect.Contains(p))
				{
					return true;
				}
			}
			return false;
		}
}
