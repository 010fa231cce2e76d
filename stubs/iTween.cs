// Small replacement for iTween (not the library itself): a shake and a fade, each run by an iTween
// component on its target, as iTween itself works.
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class iTween : MonoBehaviour {
	Vector3 amount, origin;
	float time, elapsed, alpha;
	Renderer[] renderers;
	float[] startAlphas;

	/// <summary>Random offsets within amount that die away; ends where the object was before the first of overlapping shakes.</summary>
	public static void ShakePosition (GameObject target, Vector3 amount, float time) {
		var shake = Begin (target, time);
		shake.amount = amount;
		shake.origin = target.transform.position;
		foreach (var other in target.components.OfType<iTween> ())
			if (other != shake && other.renderers == null)
				shake.origin = other.origin;
	}

	/// <summary>Fades the material alpha of the target's renderers, children too.</summary>
	public static void FadeTo (GameObject target, float alpha, float time) {
		var fade = Begin (target, time);
		fade.alpha = alpha;
		fade.renderers = target.transform.GetComponentsInChildren<Renderer> ();
		fade.startAlphas = Array.ConvertAll (fade.renderers, r => r.material.color.a);
	}

	static iTween Begin (GameObject target, float time) {
		var tween = target.AddComponent<iTween> ();
		tween.time = time;
		return tween;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = Math.Min (1, elapsed / time);
		if (renderers == null) {
			float left = 1 - t;
			transform.position = origin + new Vector3 (Random.Range (-amount.x, amount.x) * left, Random.Range (-amount.y, amount.y) * left, Random.Range (-amount.z, amount.z) * left);
		} else {
			for (int i = 0; i < renderers.Length; i++) {
				var c = renderers [i].material.color;
				c.a = startAlphas [i] * (1 - t) + alpha * t;
				renderers [i].material.color = c;
			}
		}
		if (t >= 1)
			Destroy (this);
	}
}
