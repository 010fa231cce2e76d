using UnityEngine;
using System;

public class Weapon : MonoBehaviour {
	public Action fire;
	public float interval = 1f;
	float elapsed;

	// Raises fire by itself every interval seconds.
	void Update () {
		elapsed += Time.deltaTime;
		if (elapsed >= interval) {
			elapsed -= interval;
			if (fire != null)
				fire ();
		}
	}
}
