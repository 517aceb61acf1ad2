// Stand-in for the Unity engine (Unity 4 API): objects, components and the scene's hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>A destroyed object equals null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>Clones a GameObject with its children and components; references into the original's hierarchy point into the clone's.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be cloned, as the cast throws for any other Object, and the
			// rotation argument is ignored; Unity accepts any Object and applies the rotation.
			GameObject clone = ((GameObject)original).CloneTree(map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						Object o = v as Object, to;
						if (o is not null && map.TryGetValue(o, out to)) f.SetValue(c, to);
						else if (v is Object[] array)
						{
							array = (Object[])array.Clone();
							for (int i = 0; i < array.Length; i++)
								if (array[i] is not null && map.TryGetValue(array[i], out to)) array[i] = to;
							f.SetValue(c, array);
						}
					}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			return clone;
		}

		/// <summary>Removes a GameObject and its children at the end of the frame; other objects at once.</summary>
		public static void Destroy(Object o)
		{
			if (o is GameObject g) Host.doomed.Add(g);
			else o.destroyed = true;
		}

		public static void DestroyImmediate(Object o) { ((GameObject)o).Remove(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		/// <summary>Layer 2 is Ignore Raycast, as in the engine.</summary>
		public int layer;
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		/// <summary>
		/// Only the flag changes; Unity also sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// No Awake or OnEnable runs here; Unity calls Awake on the new component as it is added.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }
		public Component AddComponent(string type) { return Add((Component)Activator.CreateInstance(typeof(Object).Assembly.GetType("UnityEngine." + type))); }

		Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>Active objects of the scene only, by name.</summary>
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }

		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			var clone = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			map[this] = clone;
			map[transform] = clone.transform;
			clone.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => !(c is Transform)))
			{
				// The copy is memberwise, taking private fields and the started flag along, so a
				// clone of a started behaviour never gets Start; Unity copies serialized fields
				// and starts each clone.
				Component copy = c.Copy();
				map[c] = clone.Add(copy);
			}
			foreach (Transform child in transform.children)
			{
				GameObject childClone = child.gameObject.CloneTree(map);
				childClone.transform.parent = clone.transform;
				childClone.transform.localPosition = child.localPosition;
			}
			return clone;
		}

		internal void Remove()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
			transform.parent = null;
			destroyed = true;
			// No OnDestroy message is sent, unlike Unity.
			foreach (Component c in components) c.destroyed = true;
			Host.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return gameObject.animation; } }
		public Light light { get { return gameObject.light; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
	}

	/// <summary>Start, Update and the messages are found by name, whatever their access modifier.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Send(string message, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
		}

		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// Parent rotation and scale are ignored; Unity applies both to the world position.
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 keep = position;
				if (parentTransform is not null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value is not null) value.children.Add(this);
				position = keep;
			}
		}

		public void Translate(float x, float y, float z) { localPosition = localPosition + new Vector3(x, y, z); }
		public void Translate(Vector3 translation) { localPosition = localPosition + translation; }
	}

	public class Animation : Behaviour
	{
		/// <summary>The last animation played.</summary>
		public string clip;
		public void Play(string animation) { clip = animation; }
	}

	public class Animator : Behaviour
	{
		/// <summary>The last trigger set.</summary>
		public string trigger;
		public void SetTrigger(string name) { trigger = name; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			if (!AudioListener.pause) Console.WriteLine("sound " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public class Light : Behaviour
	{
		public float intensity;
	}

	public class TextMesh : Component
	{
	}

	public class Camera : Behaviour
	{
		/// <summary>The Camera of the object tagged MainCamera.</summary>
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>(); } }

		/// <summary>Screen points are world points here.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}
}
