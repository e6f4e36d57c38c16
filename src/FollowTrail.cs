/*
 * Places this object where the trail's target was SecondsBehind seconds ago, raised along that
 * recorded pose's own up axis.
 */
using UnityEngine;

public class FollowTrail : MonoBehaviour {
	public Trail Trail;
	public float SecondsBehind = 1.0f;
	public float FloatAboveHeight = 1.0f;

	// Update is called once per frame
	void Update () {
		Vector3 pos;
		Quaternion rot;
		Trail.GetPositionAndRotation(SecondsBehind, out pos, out rot);
		
		transform.position = pos + rot*(FloatAboveHeight * Vector3.up);
		transform.rotation = rot;
	}
}
