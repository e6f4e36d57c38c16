/*
 * Records the target's pose at fixed intervals into a time-ordered list, draws the recorded poses
 * as a ribbon mesh and answers where the target was some seconds ago. LateUpdate first drops
 * expired sections from the front. When the countdown runs out it appends a new one, and it
 * rebuilds the mesh only if the list changed. Then, every frame, it pins the newest section and
 * the last two vertices to the target.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(MeshFilter))]
public partial class Trail : MonoBehaviour
{
	/// <summary>
	/// One recorded pose. DeathTime is CreationTime plus TrailSectionLifeTime.
	/// </summary>
	private struct TrailSection
	{
		public Vector3 Position;
		public Quaternion Rotation;
		public float DeathTime;
		public float CreationTime;
		
		public TrailSection(Vector3 position, Quaternion rotation, float creationTime, float deathTime)
		{
			Position = position;
			Rotation = rotation;
			CreationTime = creationTime;
			DeathTime = deathTime;
		}
	}
	
	public Transform Target;
	private float mNextSectionCountDown;
	public float TrailSectionLifeTime = 3.0f;
	public float FadeTime = 1.0f;
	public float TimeBetweenSections = 0.033f;
	public float RibbonWidth = 1.0f;
	
	/// <summary>
	/// The oldest section is at the front and the newest at the back; appending in time order keeps
	/// both times ascending.
	/// </summary>
	private LinkedList<TrailSection> mSections = new LinkedList<TrailSection>();

	// Update is called once per frame
	void LateUpdate ()
	{
		bool changed = false;
		// Sections expire in creation order, so checking only the front is enough.
		while(mSections.Count > 0 && mSections.First.Value.DeathTime < Time.time)
		{
			mSections.RemoveFirst();
			changed= true;
		}
		
		mNextSectionCountDown -= Time.deltaTime;
		// Adding rather than resetting carries the overshoot forward; e.g. -0.01 becomes 0.023
		// with the default spacing. At most one section is added per frame.
		if(mNextSectionCountDown < 0)
		{
			mNextSectionCountDown += TimeBetweenSections;
			AddSection();
			changed = true;
		}

		if(changed)
		{
			RebuildMesh();
		}
		
		RemoveGap();
	}

	void RemoveGap()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		
		Vector3[] verts = mesh.vertices;
		Vector3[] normals = mesh.normals;
		
		if(mesh.vertices.Length > 2)
		{
			Matrix4x4 worldToLocal = transform.worldToLocalMatrix;
			
			int secondLastVertex = mesh.vertices.Length - 2;
			int lastVertex = mesh.vertices.Length - 1;
			// The newest section is moved to the target's current pose and time, so lookups and
			// the ribbon's end reach the target exactly.
			TrailSection finalSection = mSections.Last.Value;
			finalSection.Position = Target.position;
			finalSection.Rotation = Target.rotation;
			finalSection.CreationTime = Time.time;
			// TrailSection is a struct, so the edited copy must be stored back in the node.
			mSections.Last.Value = finalSection;
			
			// The two end vertices sit half RibbonWidth to the target's left and right. They are
			// converted to this object's local space because mesh vertices are local.
			verts[secondLastVertex ] = worldToLocal.MultiplyPoint(Target.position + (0.5f * RibbonWidth * (Target.rotation * Vector3.left)));
			verts[lastVertex  ] = worldToLocal.MultiplyPoint(Target.position + (0.5f * RibbonWidth * (Target.rotation * Vector3.right)));
			
			normals[secondLastVertex ] = worldToLocal.MultiplyVector(Target.up);
			normals[lastVertex  ] = normals[secondLastVertex ];
			
			//Make the renderer update the mesh
			mesh.vertices = verts;
			mesh.normals = normals;
		}
	}

	private void AddSection()
	{
		mSections.AddLast(new TrailSection(Target.position, Target.rotation, Time.time, Time.time + TrailSectionLifeTime));
	}
	
	public void GetPositionAndRotation(float secondsAgo, out Vector3 position, out Quaternion rotation)
	{
		// With no recorded sections, the target's current pose is returned.
		if(mSections.Count < 1)
		{
			position = Target.position;
			rotation = Target.rotation;
			return;
		}
		
		// E.g. at Time.time 10 with secondsAgo 1, this looks up the pose at 9. Times older than
		// the oldest section or newer than the newest clamp to that end.
		float time = Time.time - secondsAgo;

		
		if(mSections.First.Value.CreationTime > time)
		{
			position = mSections.First.Value.Position;
			rotation = mSections.First.Value.Rotation;
			return;
		}
		
		if(mSections.Last.Value.CreationTime < time)
		{
			position = mSections.Last.Value.Position;
			rotation = mSections.Last.Value.Rotation;
			return;
		}
		
		for(LinkedListNode<TrailSection> section = mSections.First ; null != section.Next ; section = section.Next)
		{
			float t1 = section.Value.CreationTime;
			float t2 = section.Next.Value.CreationTime;

			
			// The half-open interval picks a single pair. Position and rotation then blend between
			// that pair by the same factor.
			if(t1 <= time && time < t2)
			{
				float interp = MathUtil.UnLerp(time,t1,t2);
				position = Vector3.Lerp(section.Value.Position, section.Next.Value.Position, interp);
				rotation = Quaternion.Lerp(section.Value.Rotation, section.Next.Value.Rotation, interp);
				return;
			}
		}
		
		throw new System.Exception("Unexpected case!");
		
	}
}
