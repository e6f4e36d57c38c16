// A stand-in for the Unity engine's objects, components, input, GUI and frame loop: only the members this
// project calls, and for a host Engine.Step, Engine.Clear and Input's setters. It leaves out rendering,
// physics beyond moving a Rigidbody by its velocity, scene files, assets and the rest of the engine.
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		internal List<Component> components = new();
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		Component AddComponent(Type type)
		{
			foreach (RequireComponentAttribute required in type.GetCustomAttributes<RequireComponentAttribute>())
				if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute
	{
		internal Type type;
		public RequireComponentAttribute(Type requiredComponent) { type = requiredComponent; }
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => GetComponent<Transform>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new(N.Quaternion.Identity);
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 forward => rotation * Vector3.forward;
		public Matrix4x4 worldToLocalMatrix => new() { m = N.Matrix4x4.CreateTranslation(-position.n) * N.Matrix4x4.CreateFromQuaternion(N.Quaternion.Inverse(rotation.q)) };
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			N.Vector3 f = (worldPosition - position).normalized.n, r = N.Vector3.Normalize(N.Vector3.Cross(worldUp.n, f)), u = N.Vector3.Cross(f, r);
			rotation = new(N.Quaternion.CreateFromRotationMatrix(new(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}
	}

	public class Mesh
	{
		public Vector3[] vertices = { }, normals = { };
		public Color[] colors = { };
		public int[] triangles = { };
		public void Clear() { vertices = normals = new Vector3[0]; colors = new Color[0]; triangles = new int[0]; }
	}

	public class MeshFilter : Component { public Mesh mesh = new(); }

	public enum ForceMode { VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
		public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		static Dictionary<string, float> axes = new();
		static HashSet<string> pressed = new();
		internal static (float x, float y)? click;
		/// <summary>
		/// An axis never set gives 0 here, unlike Unity, which throws for an axis not in its input
		/// settings.
		/// </summary>
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		public static void PressButton(string buttonName) => pressed.Add(buttonName);
		public static void Click(float x, float y) => click = (x, y);
		internal static void EndFrame() { pressed.Clear(); click = null; }
		internal static void Clear() { EndFrame(); axes.Clear(); }
	}

	public static class GUI
	{
		// The texts drawn this frame, for a host to show.
		public static List<string> drawn = new();
		public static bool Button(Rect position, string text)
		{
			drawn.Add(text);
			return Input.click is (float x, float y) && position.Contains(x, y);
		}
	}

	public static class Engine
	{
		internal static List<GameObject> objects = new();
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			GUI.drawn.Clear();
			foreach (string message in new[] { "Update", "LateUpdate", "OnGUI" })
				foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
					if (behaviour.enabled) behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
			// Bodies move after the scripts and without gravity, unlike Unity, which applies
			// gravity and steps physics before Update.
			foreach (Rigidbody body in objects.SelectMany(o => o.components).OfType<Rigidbody>())
				body.transform.position += body.velocity * deltaTime;
			Input.EndFrame();
		}
		public static void Clear()
		{
			objects.Clear();
			Time.time = Time.deltaTime = 0;
			Input.Clear();
			GUI.drawn.Clear();
		}
	}
}
