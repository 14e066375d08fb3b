// Stand-in for the Unity engine: objects, components, transforms and the messages sent to scripts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// Like the engine's objects, a destroyed object counts as false.
		/// </summary>
		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

		/// <summary>
		/// Copies a GameObject with its components and wakes the copies; the copy is active even
		/// when the original is not, so an inactive object serves as a prefab.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// A component passed in fails this cast, and children are not copied. Unity also
			// clones from a component and copies the whole hierarchy.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach(Component component in source.components)
				if(!(component is Transform))
					copy.components.Add(component.CopyTo(copy));
			foreach(Component component in copy.components.ToArray())
				GameObject.Call(component, "Awake", null);
			return copy;
		}

		public static void Destroy(Object o)
		{
			if(!o)
				return;
			// Destruction is immediate here and calls no OnDestroy. Unity destroys at the end of
			// the frame and calls OnDestroy.
			o.destroyed = true;
			if(o is GameObject g)
			{
				GameObject.all.Remove(g);
				foreach(Component component in g.components)
					component.destroyed = true;
			}
			else if(o is Component c)
				c.gameObject.components.Remove(c);
		}

		/// <summary>
		/// Keeps the object, or a component's object, through level loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			if(o is Component c)
				o = c.gameObject;
			if(o is GameObject g)
				g.kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach(GameObject g in GameObject.all)
				if(g.activeSelf && g.GetComponent(type) is Component c)
					return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws on a tag its tag manager does
		/// not define.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public void SetActive(bool value)
		{
			// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
			// scripts.
			activeSelf = value;
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Call(component, "Awake", null);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>
		/// The first component of the type or of a subclass.
		/// </summary>
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g.activeSelf && g.tag == tag);

		public static GameObject Find(string name) => all.Find(g => g.activeSelf && g.name == name);

		/// <summary>
		/// Calls the named method, private or not, with or without the value, on each behaviour of an
		/// active object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if(!this || !activeSelf)
				return;
			// A message that no script handles is ignored here, while Unity's default logs an
			// error that the message had no receiver.
			foreach(Component component in components.ToArray())
				if(component is Behaviour)
					Call(component, methodName, value);
		}

		internal static void Call(Component component, string methodName, object value)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent(typeof(AudioSource)) as AudioSource;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		internal virtual Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;

		internal override Component CopyTo(GameObject owner)
		{
			Behaviour copy = (Behaviour)base.CopyTo(owner);
			copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName)
		{
		}
	}

	/// <summary>
	/// Position, rotation and scale; a child's world pose follows its parent.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Transform parent;

		internal Transform()
		{
		}

		public Vector3 lossyScale => parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale;
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;

		public Quaternion rotation
		{
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
		}

		public Vector3 position
		{
			get => parent ? parent.rotation * Vector3.Scale(parent.lossyScale, localPosition) + parent.position : localPosition;
			set
			{
				if(!parent)
				{
					localPosition = value;
					return;
				}
				Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				Vector3 scale = parent.lossyScale;
				localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		public void LookAt(Vector3 point)
		{
			rotation = Quaternion.LookRotation(point - position);
		}
	}
}
