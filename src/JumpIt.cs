/*
 * Gives the rigidbody an instant upward velocity change on each Jump press.
 */
using UnityEngine;

class JumpIt : MonoBehaviour
{
	public float JumpSpeed = 1;
	void Update()
	{
		if(Input.GetButtonDown("Jump"))
		{
			rigidbody.AddForce(0,JumpSpeed,0,ForceMode.VelocityChange);
		}
	}
}
