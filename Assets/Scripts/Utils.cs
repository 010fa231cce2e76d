using UnityEngine;
using System;
using System.Collections;

public class Utils : MonoBehaviour {
	static Utils runner;

	/// <summary>
	/// Runs block once, time seconds of game time later.
	/// </summary>
	public static void DelayedBlock (Action block, float time) {
		if (runner == null)
			runner = new GameObject ("Utils").AddComponent<Utils> ();
		runner.StartCoroutine (Delayed (block, time));
	}

	static IEnumerator Delayed (Action block, float time) {
		yield return new WaitForSeconds (time);
		block ();
	}
}
