/*
 * On each fire event from the Weapon component, spawns a bullet prefab and sends it toward the
 * target at bulletSpeed.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
	public GameObject bulletPrefab;
	public Transform target;
	public float bulletSpeed;
	// Use this for initialization
	void Start () {
		GetComponent<Weapon>().fire += Fire;
	}
	
	void Fire(){
		var bullet = Instantiate(bulletPrefab, transform.position, Quaternion.identity) as GameObject;
		print(Quaternion.FromToRotation(Vector3.up, target.transform.position - transform.position) * (Vector3.up*bulletSpeed));
		// FromToRotation turns up into the direction of the target, so up times bulletSpeed
		// becomes a velocity of that length aimed at it.
		bullet.GetComponent<Rigidbody2D>().velocity = Quaternion.FromToRotation(Vector3.up, target.transform.position - transform.position) * (Vector3.up*bulletSpeed);
	}
}
