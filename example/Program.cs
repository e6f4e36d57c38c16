// Does the engine's part: it builds the scene, turns each line of standard input into frames
// and prints what the scene shows.
using System.Globalization;
using UnityEngine;

// So "0.5" parses, and the output prints, with a dot whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
PathBehavior path = new GameObject("pathmarkers").AddComponent<PathBehavior>();
// Held until the title screen's button is clicked, which enables it and the camera follow.
path.enabled = false;
Trail trail = new GameObject("trail").AddComponent<Trail>();
trail.Target = path.transform;
FollowTrail rider = new GameObject("rider").AddComponent<FollowTrail>();
rider.Trail = trail;
GameObject camera = new GameObject("Main Camera");
camera.AddComponent<GUI>();
CameraFollow follow = camera.AddComponent<CameraFollow>();
follow.enabled = false;
follow.target = rider.transform;
follow.transform.position = new Vector3(0, 4, -7);
GameObject player = new GameObject("player");
Rigidbody body = player.AddComponent<Rigidbody>();
player.AddComponent<WasdMove>().relativeTo = follow.transform;
player.AddComponent<JumpIt>();
WasdMove_NoRigidBody walker = new GameObject("walker").AddComponent<WasdMove_NoRigidBody>();
walker.relativeTo = follow.transform;
LookAt watcher = new GameObject("watcher").AddComponent<LookAt>();
watcher.target = body.transform;
watcher.transform.position = new Vector3(5, 0, 5);

// The project's input settings: the axis each key moves, and by how much.
var keys = new Dictionary<string, (string axis, float value)> {
	["s"] = ("Vertical", -1), ["w"] = ("Vertical", 1), ["a"] = ("Horizontal", -1), ["d"] = ("Horizontal", 1),
	["q"] = ("Roll", -1), ["e"] = ("Roll", 1), ["space"] = ("Jump", 0) };
string V(Vector3 v) => $"({v.x:0.00}, {v.y:0.00}, {v.z:0.00})";

for (string line; (line = Console.ReadLine()) != null; ) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// The click lasts one frame: each frame ends by clearing it.
	if (words.Length == 3 && words[0] == "click" && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y)) {
		Input.Click(x, y);
		Engine.Step(1 / 60f);
	} else if (words.Length > 0 && float.TryParse(words[0], out float seconds) && seconds > 0 && words.Skip(1).All(keys.ContainsKey)) {
		// Each line sets all three axes, so an omitted key returns to 0; "w s" sums to 0.
		foreach (string axis in new[] { "Vertical", "Horizontal", "Roll" })
			Input.SetAxis(axis, words.Skip(1).Where(k => keys[k].axis == axis).Sum(k => keys[k].value));
		// Pressed for the first frame only; each frame ends by clearing buttons.
		if (words.Contains("space")) Input.PressButton("Jump");
		// At least one frame: 0.005 seconds rounds to 0 frames yet steps once.
		for (int frame = 0; frame < Math.Max(1, Math.Round(seconds * 60)); frame++) Engine.Step(1 / 60f);
	} else {
		Console.WriteLine($"can't read \"{line}\": give click X Y, or SECONDS and keys among w a s d q e space");
		continue;
	}
	Console.WriteLine($"time {Time.time:0.00}");
	foreach (string text in UnityEngine.GUI.drawn) Console.WriteLine(text);
	Console.WriteLine($"pathmarkers {V(path.transform.position)} forward {V(path.transform.forward)}");
	Console.WriteLine($"trail vertices {trail.GetComponent<MeshFilter>().mesh.vertices.Length}, rider {V(rider.transform.position)}");
	Console.WriteLine($"camera {V(follow.transform.position)} forward {V(follow.transform.forward)}");
	Console.WriteLine($"player {V(body.transform.position)} velocity {V(body.velocity)}, walker {V(walker.transform.position)}, watcher forward {V(watcher.transform.forward)}");
}
