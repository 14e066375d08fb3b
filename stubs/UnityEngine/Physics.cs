// Stand-in for the Unity engine: box colliders, the character controller, ray casts and the camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An axis-aligned box: a unit cube scaled by the object's lossyScale about its position.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual Vector3 size => transform.lossyScale;
		internal Vector3 min => transform.position - size / 2;
		internal Vector3 max => transform.position + size / 2;

		internal static IEnumerable<Collider> All()
		{
			foreach(GameObject g in GameObject.all.ToArray())
				if(g.activeSelf && g.GetComponent(typeof(Collider)) is Collider c)
					yield return c;
		}

		internal bool Overlaps(Collider other)
		{
			for(int i = 0; i < 3; i++)
				if(min[i] >= other.max[i] || max[i] <= other.min[i])
					return false;
			return true;
		}
	}

	public class CharacterController : Collider
	{
		public float height = 2f;
		public float radius = 0.5f;
		HashSet<Collider> triggersInside = new HashSet<Collider>();

		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		internal override Vector3 size => Vector3.Scale(new Vector3(radius * 2, height, radius * 2), transform.lossyScale);

		internal override Component CopyTo(GameObject owner)
		{
			CharacterController copy = (CharacterController)base.CopyTo(owner);
			copy.triggersInside = new HashSet<Collider>();
			return copy;
		}

		/// <summary>
		/// Moves the body; a downward move stops on the top of a solid box beneath it, and the body
		/// is grounded until the next move. Triggers whose boxes it starts or stops overlapping are
		/// told so.
		/// </summary>
		public void Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			float halfHeight = size.y / 2;
			transform.position = start + motion;
			isGrounded = false;
			if(motion.y < 0)
			{
				foreach(Collider c in All())
				{
					float top = c.max.y;
					bool across = min.x < c.max.x && max.x > c.min.x && min.z < c.max.z && max.z > c.min.z;
					if(c != this && !c.isTrigger && across && top <= start.y - halfHeight + 1e-4f && top >= min.y)
					{
						transform.position = new Vector3(transform.position.x, top + halfHeight, transform.position.z);
						isGrounded = true;
					}
				}
			}
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			
			foreach(Collider c in All())
			{
				if(!c.isTrigger)
					continue;
				bool inside = Overlaps(c);
				if(inside && triggersInside.Add(c))
					c.gameObject.SendMessage("OnTriggerEnter", this);
				else if(!inside && triggersInside.Remove(c))
					c.gameObject.SendMessage("OnTriggerExit", this);
			}
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			return SphereCast(ray, 0f, out hit, maxDistance, layerMask);
		}

		/// <summary>
		/// The nearest collider on a layer in the mask whose box, grown by the radius, lies along the
		/// ray; colliders the ray starts inside are skipped.
		/// </summary>
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = maxDistance };
			Vector3 grow = Vector3.one * radius;
			foreach(Collider c in Collider.All())
			{
				if((layerMask & 1 << c.gameObject.layer) == 0)
					continue;
				Vector3 min = c.min - grow, max = c.max + grow;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for(int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if(d == 0)
					{
						if(o < min[i] || o > max[i])
							far = -1;
						continue;
					}
					float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if(near > 0 && near <= far && near <= hit.distance)
					hit = new RaycastHit { distance = near, point = ray.origin + ray.direction * near, collider = c };
			}
			return hit.collider;
		}
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float fieldOfView = 60f;

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach(GameObject g in GameObject.all)
					if(g.activeSelf && g.tag == "MainCamera" && g.GetComponent(typeof(Camera)) is Camera c)
						return c;
				return null;
			}
		}

		/// <summary>
		/// Perspective projection to pixels, y up, z the depth in front of the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float focal = Screen.height / 2f / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2f + v.x * focal / v.z, Screen.height / 2f + v.y * focal / v.z, v.z);
		}
	}
}
