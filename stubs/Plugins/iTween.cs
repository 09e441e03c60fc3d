// Stand-in for iTween: MoveTo (a Hash of position, time, islocal, easetype, looptype, oncomplete) and
// Stop. As in iTween, each tween is an iTween component on the moved object, advanced in its Update
// by Time.deltaTime (so it pauses while the object is inactive and ends with it); a new MoveTo
// replaces a running one, and oncomplete is sent as a message to the moved object at each end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo }
	public enum LoopType { none, pingPong }

	Vector3 from, to;
	float time = 1f, passed;
	bool isLocal, started, reverse;
	EaseType easeType = EaseType.easeOutExpo;
	LoopType loopType = LoopType.none;
	string onComplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.to = (Vector3)args["position"];
		if (args.Contains("time"))
			tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("islocal"))
			tween.isLocal = (bool)args["islocal"];
		if (args.Contains("easetype"))
			tween.easeType = (EaseType)args["easetype"];
		if (args.Contains("looptype"))
			tween.loopType = (LoopType)args["looptype"];
		tween.onComplete = args["oncomplete"] as string;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	void Update()
	{
		if (!started) {
			from = isLocal ? transform.localPosition : transform.position;
			started = true;
		}
		passed += Time.deltaTime;
		float p = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
		Vector3 v = from + (to - from) * LeanTween.Ease(easeType.ToString(), reverse ? 1f - p : p);
		if (isLocal)
			transform.localPosition = v;
		else
			transform.position = v;
		if (p < 1f)
			return;
		if (loopType == LoopType.none) {
			enabled = false;
			Destroy(this);
		} else {
			reverse = !reverse;
			passed = 0f;
		}
		if (!string.IsNullOrEmpty(onComplete))
			gameObject.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
	}
}
