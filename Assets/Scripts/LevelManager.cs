using UnityEngine;

public class LevelManager : MonoBehaviour {
	/// <summary>
	/// True while the player is inside the boss area.
	/// </summary>
	public static bool playerNearBoss;
	public GameObject bossArea;

	void Start () {
		bossArea.GetComponent<CollisionEvents> ().TriggerEnter += AreaEnter;
		bossArea.GetComponent<CollisionEvents> ().TriggerExit += AreaExit;
	}

	void AreaEnter (Collider2D other) {
		if (other.GetComponentInParent<Player> () != null)
			playerNearBoss = true;
	}

	void AreaExit (Collider2D other) {
		if (other.GetComponentInParent<Player> () != null)
			playerNearBoss = false;
	}
}
