/*
 * Flies this object along its own forward axis every frame and drifts it along its own up axis.
 * Vertical input picks the speed. Horizontal and Roll input yaw and roll it about its local axes,
 * and a Jump press turns it a quarter turn about its right axis.
 */
using UnityEngine;

public class PathBehavior : MonoBehaviour 
{
	public float idleSpeed = 30.0f;
	public float boost = 28.0f;
	public float slow = 20.0f;
	public float turnRate = 180.0f;
	public float rollRate = 180;
	public float YDrift = 1.0f;
	
	// Update is called once per frame
	void Update ()
	{
		float yourSpeed = idleSpeed;
		// The ±0.5 thresholds make boost and slow all-or-nothing; with the defaults the speed is
		// 30, 58 or 10.
		if (Input.GetAxis ("Vertical") > 0.5) {
			yourSpeed += boost;
		}
		if (Input.GetAxis ("Vertical") < -0.5) {
			yourSpeed -= slow;
		}

		if (Input.GetButtonDown ("Jump")) {
			transform.rotation = Quaternion.AngleAxis(-90.0f, transform.right) * transform.rotation;
		}

		transform.position += transform.forward * yourSpeed * Time.deltaTime;         
		transform.position += transform.up * YDrift * Time.deltaTime;

		float yawAmount = turnRate * Time.deltaTime * Input.GetAxis ("Horizontal");
		float rollAmount = rollRate * Time.deltaTime * Input.GetAxis ("Roll");

		// Each rotation is built from the current local axes, so yaw is applied first and roll
		// then uses the already-yawed forward.
		transform.rotation = Quaternion.AngleAxis (yawAmount, transform.up) * transform.rotation;

		transform.rotation = Quaternion.AngleAxis (rollAmount, transform.forward) * transform.rotation;
	}
}
