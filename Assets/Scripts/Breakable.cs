/*
 * Counts down hits on an object. When they run out, or when Break is called directly, it disables
 * the object's colliders, plays its particles, blinks its renderers and destroys it after a delay.
 */
using UnityEngine;
using System.Collections;

public class Breakable : MonoBehaviour {
	public bool IsBroken;

	public int hits = 3;

	public void Hit () {
		// With the default of 3, the third Hit breaks the object with a stronger shake; the first
		// two only shake the camera lightly.
		hits--;
		if (hits <= 0) {
			Break (0.25f);

			iTween.ShakePosition (Camera.main.gameObject, new Vector3 (.4f, .4f, 0), 0.3f);

		} else {
			iTween.ShakePosition (Camera.main.gameObject, new Vector3 (.2f, .2f, 0), .2f);
		}
	}



	public void Break (float time = 0.25f) {
		hits = 0;
		IsBroken = true;

		if (particleSystem != null) {
			particleSystem.Play ();
		}

		// Turning off every child collider stops further hits and raycast contacts while the
		// object blinks.
		foreach (Collider2D collider in GetComponentsInChildren<Collider2D> ()) {
			collider.enabled = false;
		}

		StartCoroutine (Blink ());
		Utils.DelayedBlock (delegate {
			// Unity's overloaded null check is true once the object has already been destroyed.
			if(this != null)
				Destroy (this.gameObject);
		},
		time);
		
	}
	/// <summary>
	/// Toggles all renderers every 0.05 s; the loop has no exit and ends only when the object is
	/// destroyed.
	/// </summary>
	IEnumerator Blink() {
		while(true) {
			foreach (Renderer renderer in GetComponentsInChildren<Renderer>()) {
					renderer.enabled = false;
			}
			yield return new WaitForSeconds(0.05f);
			
			foreach (Renderer renderer in GetComponentsInChildren<Renderer>()) {
					renderer.enabled = true;
			}
			yield return new WaitForSeconds(0.05f);
		}
	}

	
}
