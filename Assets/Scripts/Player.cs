using UnityEngine;

public class Player : MonoBehaviour {

	public void Die () {
		// Destroy is deferred to the end of the frame, so the object lives until then.
		Destroy (gameObject);
	}
}
