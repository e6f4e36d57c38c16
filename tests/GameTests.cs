using UnityEngine;
using Xunit;

// The stand-in's scene, time and input are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance per test, so each test starts with no objects, time 0 and no
	/// input.
	/// </summary>
	public GameTests() { Engine.Clear(); }

	static void Run(float seconds) { for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Step(1 / 60f); }

	static void Near(Vector3 expected, Vector3 actual, double tolerance = 0.01)
	{
		Assert.Equal(expected.x, actual.x, tolerance);
		Assert.Equal(expected.y, actual.y, tolerance);
		Assert.Equal(expected.z, actual.z, tolerance);
	}

	static PathBehavior Path() => new GameObject("pathmarkers").AddComponent<PathBehavior>();

	static Transform TiltedCamera()
	{
		Transform camera = new GameObject("Main Camera").GetComponent<Transform>();
		// Pitched and rolled: forward flattens to (1, 0, 0), right to (0.25, 0, -0.866) normalized.
		camera.rotation = Quaternion.AngleAxis(90, Vector3.up) * Quaternion.AngleAxis(30, Vector3.right) * Quaternion.AngleAxis(30, Vector3.forward);
		return camera;
	}

	[Fact]
	public void TitleScreenStartsTheRideOnAClickInsideIt()
	{
		PathBehavior path = Path();
		path.enabled = false;
		GameObject camera = new GameObject("Main Camera");
		GUI gui = camera.AddComponent<GUI>();
		CameraFollow follow = camera.AddComponent<CameraFollow>();
		follow.enabled = false;
		follow.target = path.transform;
		// (5, 5) misses the button, so the title screen stays; (300, 200) hits it.
		Input.Click(5, 5);
		Engine.Step(1 / 60f);
		Assert.True(gui.enabled && !follow.enabled && !path.enabled);
		Assert.EndsWith("Click to play!", UnityEngine.GUI.drawn.Single());
		Input.Click(300, 200);
		Engine.Step(1 / 60f);
		Assert.True(!gui.enabled && follow.enabled && path.enabled);
	}

	[Fact]
	public void RideFliesAtItsSpeedsAndSteers()
	{
		Transform path = Path().transform;
		Run(1);
		Near(new Vector3(0, 1, 30), path.position);
		Input.SetAxis("Vertical", 1);
		Run(1);
		Near(new Vector3(0, 2, 88), path.position);
		Input.SetAxis("Vertical", -1);
		Run(1);
		Near(new Vector3(0, 3, 98), path.position);
		Input.SetAxis("Vertical", 0);
		Vector3 right = path.right, up = path.up;
		Input.SetAxis("Horizontal", 1);
		Run(0.5f);
		Near(right, path.forward);
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Roll", 1);
		Run(0.5f);
		Near(up, path.right);
		Input.SetAxis("Roll", 0);
		up = path.up;
		Input.PressButton("Jump");
		Engine.Step(1 / 60f);
		Run(0.5f);
		Near(up, path.forward);
	}

	[Fact]
	public void ChaseCameraHalvesTheGapEachHalfLifeAndLooksAhead()
	{
		Transform target = Path().transform;
		target.GetComponent<PathBehavior>().enabled = false;
		CameraFollow follow = new GameObject("Main Camera").AddComponent<CameraFollow>();
		follow.target = target;
		follow.transform.position = new Vector3(0, 2, -20);
		Run(0.1f);
		// The gap halves every 0.1 s: z from -20 toward -7 closes 13 to 6.5, and y from 2 toward 4
		// closes 2 to 1.
		Near(new Vector3(0, 3, -13.5f), follow.transform.position);
		Run(3);
		Near(new Vector3(0, 4, -7), follow.transform.position);
		// From (0, 4, -7) it aims at (0, 0, 1), one unit ahead of the still target.
		Near(new Vector3(0, -4, 8).normalized, follow.transform.forward);
	}

	[Fact]
	public void TrailAddsSectionsExpiresThemAndFadesThem()
	{
		Transform target = Path().transform;
		Trail trail = new GameObject("trail").AddComponent<Trail>();
		trail.Target = target;
		Mesh mesh = trail.GetComponent<MeshFilter>().mesh;
		Run(1);
		Assert.Equal(2 * 31, mesh.vertices.Length);
		Run(4);
		Vector3[] verts = mesh.vertices;
		Assert.Equal(-0.5f, verts[0].x, 0.001);
		Assert.InRange(verts[0].z, 30 * (5 - 3), 30 * (5 - 3 + 0.04f));
		Near(target.position + new Vector3(-0.5f, 0, 0), verts[^2]);
		Near(target.position + new Vector3(0.5f, 0, 0), verts[^1]);
		Assert.Equal(1, mesh.colors[^1].a);
		Assert.Equal(0.5f, mesh.colors[Array.FindIndex(verts, v => v.z >= 30 * 2.5f)].a, 0.03);
	}

	[Fact]
	public void FollowerStandsWhereTheTargetWasSecondsBehind()
	{
		Transform target = Path().transform;
		Trail trail = new GameObject("trail").AddComponent<Trail>();
		trail.Target = target;
		FollowTrail rider = new GameObject("rider").AddComponent<FollowTrail>();
		rider.Trail = trail;
		Engine.Step(1 / 60f);
		Near(target.position + Vector3.up, rider.transform.position);
		Run(0.5f);
		// Until a second of trail exists, the rider holds the first frame's sample, (0, 1/60,
		// 0.5), raised by 1.
		Near(new Vector3(0, 1 + 1 / 60f, 0.5f), rider.transform.position);
		Run(1.5f);
		float then = Time.time - 1;
		Near(new Vector3(0, 1 + then, 30 * then), rider.transform.position);
	}

	[Fact]
	public void JumpAddsJumpSpeedOncePerPress()
	{
		GameObject player = new GameObject("player");
		Rigidbody body = player.AddComponent<Rigidbody>();
		player.AddComponent<JumpIt>().JumpSpeed = 3;
		Input.PressButton("Jump");
		Run(0.5f);
		// The press lasts one frame and nothing slows the body, so velocity stays 3.
		Assert.Equal(3, body.velocity.y);
	}

	[Fact]
	public void LookAtAimsAtTheTargetAfterItMoves()
	{
		Transform target = new GameObject("player").GetComponent<Transform>();
		LookAt watcher = new GameObject("watcher").AddComponent<LookAt>();
		watcher.target = target;
		watcher.transform.position = new Vector3(5, 0, 5);
		target.position = new Vector3(5, 3, 9);
		Engine.Step(1 / 60f);
		// Direction (0, 3, 4) from (5, 0, 5), divided by its length 5.
		Near(new Vector3(0, 0.6f, 0.8f), watcher.transform.forward);
	}

	[Fact]
	public void WasdMoveSetsFlatCameraRelativeVelocityAndKeepsVertical()
	{
		GameObject player = new GameObject("player");
		Rigidbody body = player.AddComponent<Rigidbody>();
		player.AddComponent<WasdMove>().relativeTo = TiltedCamera();
		body.velocity = new Vector3(9, -2, 9);
		Input.SetAxis("Vertical", 1);
		Input.SetAxis("Horizontal", 1);
		Engine.Step(1 / 60f);
		// Flat forward (1, 0, 0) plus flat right (0.277, 0, -0.961) is (1.277, 0, -0.961), length
		// 1.598; scaled to 8 it gives x 6.387 and z -4.804, with y kept.
		Near(new Vector3(6.387f, -2, -4.804f), body.velocity);
	}

	[Fact]
	public void WasdMoveWithoutRigidbodyMovesFlatAtFullSpeed()
	{
		WasdMove_NoRigidBody walker = new GameObject("walker").AddComponent<WasdMove_NoRigidBody>();
		walker.relativeTo = TiltedCamera();
		Input.SetAxis("Vertical", 1);
		Input.SetAxis("Horizontal", 1);
		Run(1);
		Near(new Vector3(6.387f, 0, -4.804f), walker.transform.position);
	}

	[Fact]
	public void RangeHelpersMapWithoutClamping()
	{
		// 5 is halfway through 0..10, so 150; 15 lands past 200 at 250.
		Assert.Equal(150, MathUtil.Remap(5, 0, 10, 100, 200));
		Assert.Equal(250, MathUtil.Remap(15, 0, 10, 100, 200));
		Assert.Equal(0.25f, MathUtil.UnLerp(2.5f, 0, 10));
	}
}
