// Stand-in for LeanTween: scale, scaleX, moveLocalX, moveY and cancel, with the LTDescr settings the
// scripts use. As in LeanTween, the tweens run on one hidden object ("~LeanTween", kept across scene
// loads) that advances them each frame by Time.deltaTime; a tween whose object was destroyed ends
// silently, without its completion.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each call queues an LTDescr; Update reads its start value once the delay runs out, sets from +
/// (to - from) * Ease(ratio), and at the end of a leg either finishes (calling onComplete if set)
/// or, with loops left, reverses for ping-pong or restarts.
/// </summary>
public enum LeanTweenType { linear, easeOutBack }

public class LTDescr
{
	internal GameObject target;
	internal Func<Transform, Vector3> get;
	internal Action<Transform, Vector3> set;
	internal Vector3 from, to;
	internal float time, passed, delay, direction = 1f;
	internal int loopCount;			// 0 once, n plays (a ping-pong leg counts one), -1 forever
	internal bool pingPong, started, done;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setDelay(float seconds) { delay = seconds; return this; }
	public LTDescr setRepeat(int repeat) { loopCount = repeat; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; if (loopCount == 0) loopCount = -1; return this; }
	public LTDescr setOnComplete(Action callback) { onComplete = callback; return this; }
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		return add(go, to, time, t => t.localScale, (t, v) => t.localScale = v);
	}

	public static LTDescr scaleX(GameObject go, float to, float time)
	{
		return add(go, new Vector3(to, 0, 0), time, t => new Vector3(t.localScale.x, 0, 0),
			(t, v) => { Vector3 s = t.localScale; s.x = v.x; t.localScale = s; });
	}

	public static LTDescr moveLocalX(GameObject go, float to, float time)
	{
		return add(go, new Vector3(to, 0, 0), time, t => new Vector3(t.localPosition.x, 0, 0),
			(t, v) => { Vector3 p = t.localPosition; p.x = v.x; t.localPosition = p; });
	}

	public static LTDescr moveY(GameObject go, float to, float time)
	{
		return add(go, new Vector3(0, to, 0), time, t => new Vector3(0, t.position.y, 0),
			(t, v) => { Vector3 p = t.position; p.y = v.y; t.position = p; });
	}

	public static void cancel(GameObject go)
	{
		if (runner == null)
			return;
		foreach (LTDescr d in runner.tweens)
			if (d.target == go)
				d.done = true;
		runner.tweens.RemoveAll(d => d.done);
	}

	static LTDescr add(GameObject go, Vector3 to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
	{
		if (runner == null) {
			GameObject holder = new GameObject("~LeanTween");
			holder.hideFlags = HideFlags.HideAndDontSave;
			DontDestroyOnLoad(holder);
			runner = holder.AddComponent<LeanTween>();
		}
		LTDescr d = new LTDescr();
		d.target = go;
		d.to = to;
		d.time = time;
		d.get = get;
		d.set = set;
		runner.tweens.Add(d);
		return d;
	}

	void Update()
	{
		foreach (LTDescr d in tweens.ToArray()) {
			if (d.done)
				continue;
			if (d.target == null) {
				d.done = true;
				continue;
			}
			if (d.delay > 0f) {
				d.delay -= Time.deltaTime;
				if (d.delay > 0f)
					continue;
			}
			Transform t = d.target.transform;
			if (!d.started) {
				d.from = d.get(t);
				d.started = true;
			}
			d.passed += Time.deltaTime * d.direction;
			float ratio = d.time > 0f ? Mathf.Clamp01(d.passed / d.time) : (d.direction > 0f ? 1f : 0f);
			d.set(t, d.from + (d.to - d.from) * Ease(d.ease.ToString(), ratio));
			if (d.direction > 0f ? d.passed < d.time : d.passed > 0f)
				continue;
			if (d.loopCount == 0 || d.loopCount == 1) {
				d.done = true;
				if (d.onComplete != null)
					d.onComplete();
			} else {
				if (d.loopCount > 1)
					d.loopCount--;
				if (d.pingPong)
					d.direction = -d.direction;
				else
					d.passed = 0f;
			}
		}
		tweens.RemoveAll(d => d.done);
	}

	// Easing curves by name, shared with the iTween stand-in; t runs 0..1, anything else is linear.
	internal static float Ease(string type, float t)
	{
		// Only two curves exist here, where LeanTween and iTween offer many; any other name
		// returns t unchanged.
		switch (type) {
		case "easeOutBack":
			t -= 1f;
			return t * t * (2.70158f * t + 1.70158f) + 1f;
		case "easeOutExpo":
			return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
		default:
			return t;
		}
	}
}
