/*
 * Holds the static dead rects, in GUI coordinates, where MyJoystick will not start, plus a counter
 * handing out increasing indices.
 */
using UnityEngine;
using UnityScript.Lang;

[System.SerializableAttribute]
public class MyJoystickModel : MonoBehaviour
{
	[System.NonSerializedAttribute]
	private static int index  =  0;
	
	public  static int Register (  )	{
		// Returns 0, then 1, and so on.
		return index++;
	}

	[System.NonSerializedAttribute]
	public static Rect[] deadRects = new Rect[10];
}
