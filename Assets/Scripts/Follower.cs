using UnityEngine;

public class Follower : MonoBehaviour {
	public GameObject target;
	public float speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// MoveTowards never overshoots the target; speed is in units per second.
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
	
	}
}
