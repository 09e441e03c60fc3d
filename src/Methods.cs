/*
 * Static helpers. One is a persisted sound on/off switch that gates AudioSource playback through
 * an extension method. The others are GameObject extension methods that start LeanTween
 * uniform-scale tweens (a short pulse, an endless pulse and a pop-in). Each tween helper does
 * nothing when the target is null and adds the completion callback only when one is given.
 */
using UnityEngine;

public static class Methods {

	private const string key_Sound = "Sound";

	public static bool SoundEnabled {
		get {
			// The default of 1 means sound counts as on until the player turns it off.
			return PlayerPrefs.GetInt(key_Sound,1)==1?true:false;
		}
		set {
			PlayerPrefs.SetInt(key_Sound, value?1:0);
		}
	}

	/// <summary>
	/// The method returns without playing when sound is off or the source is null, so callers need
	/// no checks of their own.
	/// </summary>
	public static void playSound(this AudioSource audio) {
		if(!SoundEnabled) return;
		if(audio == null) {
			return;
		}
		audio.Play ();
	}

	public static void scaleUpDown(this GameObject pGameObject, float pScale, float pTime, System.Action pOnComplete = null)
	{
			if( pGameObject == null)
			{
				return;
			}
			Vector3 scaleTo = new Vector3 (pScale, pScale, pScale);
			if(pOnComplete == null) {
				// Ping-pong mode with a repeat count of 2 makes the tween come back toward the
				// start scale, rather than looping forever as in scaleUpDownContinuous.
				LeanTween.scale (pGameObject, scaleTo, pTime).setRepeat (2).setLoopPingPong();
			}
			else{
				LeanTween.scale(pGameObject, scaleTo, pTime).setRepeat(2).setLoopPingPong().setOnComplete(pOnComplete);
			}
	}

	public static void scaleUpDownContinuous(this GameObject pGameObject, float pScale, float pTime, System.Action pOnComplete = null)
	{
		if( pGameObject == null)
		{
			return;
		}
		Vector3 scaleTo = new Vector3 (pScale, pScale, pScale);
		if(pOnComplete == null) {
			// setLoopPingPong is called with no repeat count, so the tween keeps swinging between
			// the two scales.
			LeanTween.scale (pGameObject, scaleTo, pTime).setLoopPingPong();
		}
		else{
			LeanTween.scale(pGameObject, scaleTo, pTime).setLoopPingPong().setOnComplete(pOnComplete);
		}
	}

	public static void scalePopUp(this GameObject pGameObject, float pScale, float pTime, System.Action pOnComplete = null)
	{
		if( pGameObject == null)
		{
			return;
		}
		Vector3 scaleTo = new Vector3 (pScale, pScale, pScale);
		if(pOnComplete == null) {
			// easeOutBack goes a little past pScale and then settles on it, which gives the pop-in
			// effect.
			LeanTween.scale (pGameObject, scaleTo, pTime).setEase(LeanTweenType.easeOutBack);
		}
		else{
			LeanTween.scale(pGameObject, scaleTo, pTime).setEase(LeanTweenType.easeOutBack).setOnComplete(pOnComplete);
		}
	}

	/// <summary>
	/// Gives a vector with all three axes equal to pScale, the same shape the tween helpers build.
	/// </summary>
	public static Vector3 scaleVect(float pScale){
		return new Vector3 (pScale, pScale, pScale);
	}
}
