/*
 * Moves the transform on the horizontal plane from the Horizontal and Vertical input axes, steered
 * by relativeTo's flattened facing, without any physics.
 */
using UnityEngine;

public class WasdMove_NoRigidBody : MonoBehaviour
{
    public Transform relativeTo;
    public float speed = 5.0f;

	
    void Update()
    {
        float dx = Input.GetAxis("Horizontal") * speed;
        float dz = Input.GetAxis("Vertical") * speed;
		
        Vector3 right = relativeTo.right;
		right.y = 0;
		right.Normalize();
		
		Vector3 forward = relativeTo.forward;
		forward.y = 0;
		forward.Normalize();
		
        Vector3 v = right * dx + forward * dz;
        // Scaling by deltaTime makes speed count in units per second, whatever the frame rate.
        transform.position += v * Time.deltaTime;
    }

}
