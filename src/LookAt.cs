/*
 * After other updates, turns this object to face the target, using the configured up vector.
 */
using UnityEngine;

class LookAt : MonoBehaviour
{
	public Transform target;
	public Vector3 up = Vector3.up;
	
	void LateUpdate()
	{
		transform.LookAt(target.position, up);
	}
	
}
