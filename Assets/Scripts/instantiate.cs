/*
 * Each Fire1 press spawns Block, unrotated, at the world point under the mouse cursor, a fixed
 * distance in front of the main camera.
 */
using System;
using UnityEngine;

[Serializable]
public partial class instantiate : MonoBehaviour
{
	public instantiate()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if ( Input.GetButtonDown("Fire1") )
		{
			Vector3 v = Input.mousePosition;
			// ScreenToWorldPoint reads z as the distance in front of the camera, so this sets how
			// deep the spawned object lands.
			v.z = 12.48309f;
			Vector3 wp = Camera.main.ScreenToWorldPoint(v);
			UnityEngine.Object.Instantiate(Block, wp, Quaternion.identity);
		}
	}
	
	public virtual void Main()
	{
	}
}
