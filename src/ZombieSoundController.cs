/*
 * Plays random clips from arrays set in the inspector: a cry whenever the character moves faster
 * than 2 units per second and its AudioSource is idle, and hit, bite or attack clips on request,
 * with death reusing the hit clip.
 */
using System;
using UnityEngine;

[Serializable]
public class ZombieSoundController : MonoBehaviour
{
	public AudioClip[] walkSounds;
	public AudioClip[] crySounds;
	public AudioClip[] hitSounds;
	public AudioClip[] dieSounds;
	public AudioClip[] shootSounds;
	public AudioClip[] biteSounds;

	private CharacterController controller;

	public virtual void Start()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public virtual void Update()
	{
		// Checking isPlaying first stops a cry from cutting off a bite or attack clip on the same
		// source.
		if (!audio.isPlaying && controller.velocity.magnitude > 2)
		{
			audio.clip = crySounds[UnityEngine.Random.Range(0, crySounds.Length)];
			audio.pitch = iTween.SOUND_PITCH;
			audio.Play();
		}
	}

	public virtual void PlayDieSound()
	{
		PlayHitSound();
	}

	public virtual void PlayHitSound()
	{
		// PlayClipAtPoint plays on a temporary source, so hits never interrupt this component's
		// own audio.
		AudioSource.PlayClipAtPoint(hitSounds[UnityEngine.Random.Range(0, hitSounds.Length)], transform.position);
	}

	public virtual void PlayBiteSound()
	{
		audio.clip = biteSounds[UnityEngine.Random.Range(0, biteSounds.Length)];
		audio.pitch = iTween.SOUND_PITCH;
		audio.Play();
	}

	public virtual void PlayAttackSound()
	{
		audio.clip = shootSounds[UnityEngine.Random.Range(0, shootSounds.Length)];
		audio.pitch = iTween.SOUND_PITCH;
		audio.Play();
	}
}
