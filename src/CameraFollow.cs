/*
 * Each frame after other updates, moves and turns the camera toward a spot behind and above the
 * target. Both steps use one easing factor that is worked out from the frame time.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	
	public Transform target;
	public float halfLife = 0.1f;
	public float followHeight = 4.0f;
	public float followDistance = 7.0f;
	public float lookAhead = 1.0f;
	
	void LateUpdate () {
		
		float lerpValue = GetLerpValue();
		UpdatePosition(lerpValue);
		UpdateRotation(lerpValue);
	}
	
	void UpdatePosition (float lerpValue)
	{
		Vector3 targetPosition = GetTargetPosition();
		transform.position = Vector3.Lerp (transform.position, targetPosition, lerpValue);
	}
	
	void UpdateRotation(float lerpValue)
	{
		Vector3 up = Vector3.Slerp(transform.up, target.up, lerpValue);
		Vector3 lookAt = target.position + lookAhead * target.forward;
		transform.LookAt (lookAt, up);
	}
	
	float GetLerpValue()
	{
		// This gives a frame-rate independent blend that closes half the remaining gap every
		// halfLife seconds; e.g. with halfLife 0.1 and deltaTime 0.1, exp(ln 0.5) = 0.5, so the
		// blend is 0.5.
		float decayRate = Mathf.Log(0.5f) / halfLife;
		return 1.0f - Mathf.Exp(decayRate * Time.deltaTime);
	}
	
	Vector3 GetTargetPosition()
	{
		Vector3 delta = transform.position - target.position;
		
		// Abs keeps the height offset on the target's up side even when the camera has dropped
		// below it.
		Vector3 verticalComponent = Mathf.Abs(Vector3.Dot(delta, target.up)) * target.up;
		Vector3 legComponent = delta - verticalComponent;
		
		// Only the directions of the current offset are kept, and they are rescaled to fixed
		// height and distance.
		verticalComponent = followHeight * verticalComponent.normalized;
		legComponent = followDistance * legComponent.normalized;
		
		return (verticalComponent + legComponent + target.position);
		
	}
}
