/*
 * Tracks a zombie's hit points and how it died. Body hits subtract damage and play a hit sound,
 * while a hit on the collider named "HeadCollider" kills at once. Detonate runs only once: it
 * posts notifications through Notif, destroys the zombie and spawns a corpse posed like it with
 * the same body texture.
 */
using UnityEngine;
using UnityScript.Lang;

[System.SerializableAttribute]
public class ZombieDamage : MonoBehaviour
{
	public float hitPoints = 100.0f;
	public Transform deadReplacement ;
	public Transform deadReplacementNoHead ;
	private bool isHeadShot  =  false;
	private bool isPerfectHeadShot  =  true;
	public Texture2D[] textures ;
	
	private int textureSelected = 0;
	private Transform headCollider ;
	private bool alreadyDied  =  false;

	public  virtual  void Start (  )  {
		headCollider = transform.Find("HeadCollider");
		// Picks one texture per zombie so the corpse can reuse it.
		if (textures.Length>0)
        textureSelected = UnityEngine.Random.Range(0, textures.Length);
		SetTexture(transform);
	}

	public  virtual  void SetTexture ( Transform t  ) {
		Transform zombiebody = null;
		// The body mesh is looked for under t, then under its first child.
		zombiebody = t.Find("body");
		if (zombiebody == null)
		zombiebody = t.GetChild (0).Find("body");

		if (zombiebody == null)
		return;

		if (textures.Length>0)
		zombiebody.renderer.material.SetTexture("_MainTex", textures[textureSelected]);
	}

	public  virtual  void OnDamage ( float damage , RaycastHit hit , Ray ray  )  {
	    if (hit.collider!=null && hit.collider.name == "HeadCollider")
		{
			// A head hit kills regardless of remaining hit points.
			isHeadShot = true;
			Detonate(deadReplacementNoHead);
			BroadcastMessage("PlayDieSound");
		}
		else
		{
			OnDamage(damage);
		}
	}

	public  virtual  void OnDamage ( float damage  ) {
  		// Any body hit rules out a perfect headshot for a later head hit.
  		isPerfectHeadShot = false;
		if (hitPoints > 0) {
			BroadcastMessage ("PlayHitSound");
			hitPoints -= damage;
			if (hitPoints <= 0)
				Detonate (deadReplacement);
		}
	}

	public  virtual  void Detonate ( Transform obj  )  {
		if (alreadyDied == true)
			return;
		alreadyDied = true;
		// Reason 1 is an ordinary kill, 2 a headshot after body damage, and 3 a headshot with no
		// earlier body hit.
		int notificationReason = 1;
		if (isHeadShot) {
			if (isPerfectHeadShot)
				notificationReason =3;
				else 
				notificationReason =2;
				Notif.getInstance().Dispatch( this, "OnSuccess" );
		}
		Notif.getInstance().Dispatch( this, "OnZombieKilled", notificationReason );

		// Destroy takes effect at the end of the frame, so the transform can still be read below.
		Destroy(gameObject);

		if(obj)
		{
			Vector3 tmpPos = transform.position;
			// The corpse is placed at a fixed height of -3.75 rather than at the zombie's own
			// height.
			tmpPos.y = -3.75f;
			Transform tmp = (Transform)Object.Instantiate(obj, tmpPos, transform.rotation);
			SetTexture(tmp);
			CopyTransformsRecurse(transform, tmp);
		}
	}

	public static  void CopyTransformsRecurse ( Transform src , Transform dst  )  {
		dst.position = src.position;
		dst.rotation = src.rotation;
		// Children are paired by name; corpse parts with no match keep their own pose.
		foreach ( Transform child in dst )
		{
			// Match the transform with the same name
			Transform curSrc = src.Find(child.name);
			if (curSrc)
			{
				CopyTransformsRecurse(curSrc, child);
			}
		}
	}
}
