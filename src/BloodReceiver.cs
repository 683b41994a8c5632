/*
 * Spawns the sparkle prefab at a ray hit point and plays one randomly chosen clip from bloodSounds
 * there; nothing happens unless a prefab is set.
 */
using UnityEngine;
using UnityScript.Lang;

[System.SerializableAttribute]
public class BloodReceiver : MonoBehaviour
{
	public GameObject bloodSparkle;
	public AudioClip[] bloodSounds ;

	public  virtual  void CreateBlood ( RaycastHit hit  ) 	{
		if (bloodSparkle!=null)
		{
			// Turns the prefab's forward axis onto the surface normal.
			Quaternion rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
			GameObject go = (GameObject)(Object.Instantiate(bloodSparkle, hit.point, rotation));

			AudioSource.PlayClipAtPoint(bloodSounds[UnityEngine.Random.Range(0, bloodSounds.Length)], hit.point);
		}
	}

}
