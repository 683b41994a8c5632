/*
 * Cycles a light through working, flickering and down phases: working sets a random intensity
 * between min and max, flickering holds it at 1, and down turns it off. Each phase runs while its
 * stamp plus its duration is still ahead of the current time; once all have run out, the else
 * branch starts the next one.
 */
using System;
using UnityEngine;

[Serializable]
public class LightBlink : MonoBehaviour
{
    public Light thelight;

    public float min;

    public float max;

    private float flickeringDuration;

    private float workingDuration;

    private float downDuration;

    private float lastworking;

    private float lastflickering;

    private float lastdown;

    private Transform godLight;

    public LightBlink()
    {
        max = 1;
        flickeringDuration = 1;
        workingDuration = 2;
        downDuration = 2;
    }

    public virtual void Start()
    {
        lastworking = Time.time;
        // The first child, if any, is shown while working and flickering and hidden while down.
        if (this.transform.childCount > 0) godLight = this.transform.GetChild(0);
    }

    public virtual void Update()
    {
        // The checks run in order, so an open working window wins over the others whatever their
        // stamps.
        if (!(Time.time >= lastworking + workingDuration))
        {
            thelight.intensity = UnityEngine.Random.Range(min, max);
            if (godLight)
            {
                godLight.gameObject.SetActive(true);
                // With the defaults min 0 and max 1, _Bias ranges from 0 to 2.
                godLight.renderer.material.SetFloat("_Bias", UnityEngine.Random.Range(min, max) * 2);
            }
        }
        else if (!(Time.time >= lastflickering + flickeringDuration))
        {
            thelight.intensity = 1;
            if (godLight != null) godLight.gameObject.SetActive(true);
        }
        else if (!(Time.time >= lastdown + downDuration))
        {
            thelight.intensity = 0;
            if (godLight != null) godLight.gameObject.SetActive(false);
        }
        else
        {
            // Comparing stamps finds the newest phase and starts the one after it, giving working,
            // flickering, down, working. Only the phase that starts gets a new duration, so the
            // others stay over: flickering and working 0 to 4 seconds, down 0 to 2.
            if (!(lastflickering <= lastworking))
                if (!(lastworking <= lastdown)) { lastdown = Time.time; downDuration = UnityEngine.Random.value * 2; }
                else { lastworking = Time.time; workingDuration = UnityEngine.Random.value * 4; }
            else { lastflickering = Time.time; flickeringDuration = UnityEngine.Random.value * 4; }
        }
    }
}
