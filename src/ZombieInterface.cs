/*
 * Routes hit messages to the zombie's components. Explosions do plain damage, while bullet hits
 * pass the ray hit to ZombieDamage, so head hits count, and then spawn blood.
 */
using UnityEngine;
using UnityScript.Lang;

[System.SerializableAttribute]
[RequireComponent(typeof(BloodReceiver))]
[RequireComponent(typeof(ZombieDamage))]
public class ZombieInterface : MonoBehaviour
{
	private ZombieDamage characterDamage ;
	private BloodReceiver bloodReceiver ;

	public  virtual  void Start (  )  {
		characterDamage = ((ZombieDamage)(gameObject.GetComponent(typeof(ZombieDamage))));
		bloodReceiver = ((BloodReceiver)(gameObject.GetComponent(typeof(BloodReceiver))));
	}

	public  virtual  void OnExplosionHit ( float damage  )  {
		characterDamage.OnDamage(damage);
	}

	public  virtual  void OnBulletHit ( float damage , RaycastHit hit , Ray ray  )  {
		characterDamage.OnDamage(damage, hit, ray);
		// Still runs after a killing hit, since Destroy is deferred to the end of the frame.
		bloodReceiver.CreateBlood(hit);
	}
}
