/*
 * Plays and stops sounds that live as child GameObjects, found by name. Attack sounds are children
 * of attackSounds, and normal sounds are children of this object. A play request waits the given
 * delay in a coroutine before starting the AudioSource. Playing any attack sound also stops the
 * "running" normal sound at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using GenericMenus;

public class SoundManager : MonoBehaviour {
    /// <summary>
    /// Each SoundManager that wakes overwrites Instance, so callers always reach the most recently
    /// woken one.
    /// </summary>
    public static SoundManager Instance { private set; get; }
    public GameObject attackSounds;
    void Awake()
    {
        Instance = this;
    }

   public void playattackSound(string key,float delay = 0)
    {
        GameObject go = attackSounds.transform.FindChild(key).gameObject;
        if (go != null)
        {
            StartCoroutine(playSoundAfterDelay(go.audio,delay));
        }
        // This stop takes effect immediately, even when the attack sound itself is still waiting
        // on its delay.
        stopNormalSound("running",0);
    }


    public void playNormalSound(string key, float delay = 0)
    {
        GameObject go = this.transform.FindChild(key).gameObject;
        if (go != null)
        {
            StartCoroutine(playSoundAfterDelay(go.audio, delay));
        }
    }

    public void stopNormalSound(string key,float delay)
    {
        GameObject go = this.transform.FindChild(key).gameObject;
        if (go != null)
        {
                go.audio.Stop();
        }
    }

    /// <summary>
    /// The coroutine runs on this component, so a pending sound is dropped if this object is
    /// disabled or destroyed before the delay ends.
    /// </summary>
    IEnumerator playSoundAfterDelay(AudioSource audio,float delay)
    {
        yield return new WaitForSeconds(delay);
        audio.playSound();
    }
}
