/*
 * Moves a Rigidbody on the horizontal plane from the Horizontal and Vertical input axes, with
 * directions taken from relativeTo's facing, flattened so its pitch doesn't tilt the motion.
 */
using UnityEngine;

public class WasdMove : MonoBehaviour
{
	
	public Transform relativeTo;
	public float speed = 5.0f;
	
	void Update ()
	{
		float dx = Input.GetAxis ("Horizontal") * speed;
		float dz = Input.GetAxis ("Vertical") * speed;
		
		Vector3 right = relativeTo.right;
		right.y = 0;
		right.Normalize();
		
		Vector3 forward = relativeTo.forward;
		forward.y = 0;
		forward.Normalize();
	
		// Keeping the current vertical velocity lets gravity and jumps go on while input replaces
		// the horizontal velocity outright.
		Vector3 v = Vector3.up * rigidbody.velocity.y + right * dx + forward * dz;
		rigidbody.AddForce (v - rigidbody.velocity, ForceMode.VelocityChange);
	}
}
