// Small replacement for LeanTween (not the library itself): value and move tweens, with delay and
// completion, updated once a frame by a MonoBehaviour of their own.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween {
	public static LTDescr value (GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) {
		return TweenRunner.Add ("~LeanTween", new LTDescr (() => t => callOnUpdate (from * (1 - t) + to * t), time));
	}

	public static LTDescr moveX (GameObject gameObject, float to, float time) {
		return Move (gameObject, false, new Vector3 (to, 0, 0), (p, v) => new Vector3 (v.x, p.y, p.z), time);
	}
	public static LTDescr moveY (GameObject gameObject, float to, float time) {
		return Move (gameObject, false, new Vector3 (0, to, 0), (p, v) => new Vector3 (p.x, v.y, p.z), time);
	}
	public static LTDescr moveLocalX (GameObject gameObject, float to, float time) {
		return Move (gameObject, true, new Vector3 (to, 0, 0), (p, v) => new Vector3 (v.x, p.y, p.z), time);
	}
	public static LTDescr moveLocalY (GameObject gameObject, float to, float time) {
		return Move (gameObject, true, new Vector3 (0, to, 0), (p, v) => new Vector3 (p.x, v.y, p.z), time);
	}
	public static LTDescr moveLocal (GameObject gameObject, Vector3 to, float time) {
		return Move (gameObject, true, to, (p, v) => v, time);
	}
	public static LTDescr move (GameObject gameObject, Vector3 to, float time) {
		return Move (gameObject, false, to, (p, v) => v, time);
	}

	/// <summary>
	/// Starts from where the object is when the tween starts and ends exactly on the target; put
	/// writes only the moved axes into the current position, so tweens of other axes go on beside it.
	/// </summary>
	static LTDescr Move (GameObject gameObject, bool local, Vector3 to, Func<Vector3, Vector3, Vector3> put, float time) {
		var tr = gameObject.transform;
		return TweenRunner.Add ("~LeanTween", new LTDescr (() => {
			Vector3 from = local ? tr.localPosition : tr.position;
			return t => {
				if (local)
					tr.localPosition = put (tr.localPosition, from * (1 - t) + to * t);
				else
					tr.position = put (tr.position, from * (1 - t) + to * t);
			};
		}, time));
	}
}

public class LTDescr {
	Func<Action<float>> begin;
	Action<float> apply;
	Action onComplete;
	float time, delay, elapsed;

	/// <summary>begin runs when the tween starts and gives what applies each eased fraction, 0 to 1.</summary>
	internal LTDescr (Func<Action<float>> begin, float time) {
		this.begin = begin;
		this.time = time;
	}

	public LTDescr setDelay (float delay) {
		this.delay = delay;
		return this;
	}

	public LTDescr setOnComplete (Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>True once the tween has ended and called its completion.</summary>
	internal bool Step (float deltaTime) {
		elapsed += deltaTime;
		if (elapsed < delay)
			return false;
		if (apply == null)
			apply = begin ();
		float t = Math.Min (1, (elapsed - delay) / time);
		apply (t);
		if (t < 1)
			return false;
		if (onComplete != null)
			onComplete ();
		return true;
	}
}

/// <summary>The MonoBehaviour that advances one tween library's tweens once a frame.</summary>
class TweenRunner : MonoBehaviour {
	static Dictionary<string, TweenRunner> runners = new Dictionary<string, TweenRunner> ();
	List<LTDescr> tweens = new List<LTDescr> ();

	internal static LTDescr Add (string name, LTDescr tween) {
		TweenRunner runner;
		if (!runners.TryGetValue (name, out runner) || runner == null)
			runners [name] = runner = new GameObject (name).AddComponent<TweenRunner> ();
		runner.tweens.Add (tween);
		return tween;
	}

	void Update () {
		foreach (var tween in tweens.ToArray ())
			if (tween.Step (Time.deltaTime))
				tweens.Remove (tween);
	}
}
