using UnityEngine;

public partial class instantiate : MonoBehaviour
{
	// The prefab dropped at each click.
	public Transform Block;
}
