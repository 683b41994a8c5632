/*
 * Drives the legacy Animation component on the object's first child, playing named clips for the
 * idle, walk, run, shoot and wake-up states. Most play methods return the clip length in seconds,
 * so callers can time their next step. The WakeUp coroutine picks a random speed that only
 * CrossFadeQueueAnim and PlayAnim apply, and it sets isWakeUp once the wake clip's length has
 * elapsed. Start must run first, because it sets the wrap modes and registers for pause
 * notifications.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ZombieAnimation : MonoBehaviour
{
	public float minimumRunSpeed = 1f;
	public string idleAnim = string.Empty;
	public string sleepAnim = "Sleep";
	public string walkAnim = "Walk";
	public string runAnim = "Run";
	public string runFastAnim = "RunFast";
	public string shootAnim = "HandShot";
	public float shootDelay = 1.5f;
	public string shootFastAnim = "HandShotFast";
	public string shoot2Anim = "TwoHandsShot";
	public float shoot2Delay = 1.5f;
	public string wakeUpAnim = "WakeUp";
	public bool isWakeUp;

	private string currentAnim = string.Empty;
	private float animationSpeed = 1f;

	public virtual void Start()
	{
		transform.GetChild(0).animation.wrapMode = WrapMode.Loop;
		// ClampForever holds the final wake-up frame after the clip ends instead of restarting it.
		transform.GetChild(0).animation[wakeUpAnim].wrapMode = WrapMode.ClampForever;
		transform.GetChild(0).animation[walkAnim].wrapMode = WrapMode.Loop;
		transform.GetChild(0).animation[runAnim].wrapMode = WrapMode.Loop;
		transform.GetChild(0).animation[runFastAnim].wrapMode = WrapMode.Loop;
		Notif.getInstance().Add(this, ApplicationModel.ON_GAME_PAUSE);
	}

	public virtual void OnGamePause(Notification n)
	{
		// Only a true payload stops the clips; any other payload leaves playback untouched.
		if (object.Equals(n.data, true)) stopAnim();
	}

	public virtual IEnumerator WakeUp()
	{
		// Waits a random 0 to 2 seconds, then picks a speed from 0.9 to 1.2 for later PlayAnim and
		// CrossFadeQueueAnim calls.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0, 2F));
		animationSpeed = UnityEngine.Random.Range(0.9f, 1.2f);
		var leng = CrossFadeAnim(wakeUpAnim, false);
		// Waits the clip's unscaled length, because CrossFadeAnim does not apply animationSpeed.
		yield return new WaitForSeconds(leng);
		isWakeUp = true;
	}

	public virtual float Idle()
	{
		// An empty idleAnim means there is no idle clip, so playback stops and the method returns
		// 0.
		if (idleAnim == string.Empty)
		{
			stopAnim();
			return 0;
		}
		return CrossFadeAnim(idleAnim, false);
	}

	public virtual float Shoot(string anim)
	{
		return CrossFadeAnim(anim, true);
	}

	public virtual float Walk()
	{
		return CrossFadeAnim(walkAnim, false);
	}

	public virtual float Run()
	{
		return CrossFadeAnim(runAnim, false);
	}

	public virtual float RunFast()
	{
		return CrossFadeAnim(runFastAnim, false);
	}

	public virtual void stopAnim()
	{
		transform.GetChild(0).animation.Stop();
	}

	public virtual float CrossFadeAnim(string animName, bool canCrossFadeSameAnim)
	{
		// Only when canCrossFadeSameAnim is set, as Shoot does, does a repeat of the playing clip
		// get a 0.3 s fade that starts at once; otherwise CrossFade just keeps the current clip
		// going.
		if (canCrossFadeSameAnim && currentAnim == animName && transform.GetChild(0).animation.isPlaying)
			transform.GetChild(0).animation.CrossFadeQueued(animName, 0.3f, QueueMode.PlayNow);
		else transform.GetChild(0).animation.CrossFade(animName);

		currentAnim = animName;
		return transform.GetChild(0).animation[animName].length;
	}

	public virtual float CrossFadeQueueAnim(string animName)
	{
		currentAnim = animName;
		transform.GetChild(0).animation.CrossFadeQueued(animName);
		transform.GetChild(0).animation[animName].speed = animationSpeed;
		// For example, a 2 s clip at speed 1.25 returns 1.6.
		return transform.GetChild(0).animation[animName].length / animationSpeed;
	}

	public virtual float PlayAnim(string animName)
	{
		transform.GetChild(0).animation.Play(animName);
		transform.GetChild(0).animation[animName].speed = animationSpeed;
		return transform.GetChild(0).animation[animName].length / animationSpeed;
	}

	public virtual void SetSpeed(float speed)
	{
	}
}
