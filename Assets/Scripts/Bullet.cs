using UnityEngine;

/// <summary>
/// Carries no fields; Start and Update are empty, so it adds no behavior.
/// </summary>
public class Bullet : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
