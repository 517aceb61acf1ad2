// Stand-in for the Unity engine (Unity 4 API): plain 2D physics of boxes; the only collision response is a body
// with gravity resting on a static box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A box of the given size around its object's position.</summary>
	public class Collider2D : Behaviour
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);

		internal bool Holds(Vector3 point, float width = 0, float height = 0)
		{
			Vector3 p = transform.position;
			return Math.Abs(point.x - p.x) * 2 < size.x + width && Math.Abs(point.y - p.y) * 2 < size.y + height;
		}
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public Vector2 velocity;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders()
		{
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
		}

		/// <summary>With a zero direction: the first collider, off the Ignore Raycast layer, whose box holds the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return new RaycastHit2D { collider = Colliders().FirstOrDefault(c => c.gameObject.layer != 2 && c.Holds(origin)) };
		}

		internal static void Reset() { contacts.Clear(); }

		/// <summary>
		/// Moves the bodies; a body with gravity rests on a box without a body under it. Then sends the enter
		/// and exit messages of the boxes that began or stopped overlapping.
		/// </summary>
		internal static void Step()
		{
			List<Collider2D> colliders = Colliders();
			foreach (Rigidbody2D body in Host.objects.Where(g => g.activeInHierarchy).Select(g => g.rigidbody2D).Where(b => b != null))
			{
				Transform t = body.transform;
				Collider2D box = body.collider2D;
				body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
				t.position = t.position + (Vector3)body.velocity * Time.deltaTime;
				if (body.gravityScale > 0 && colliders.Contains(box) && !box.isTrigger)
					foreach (Collider2D floor in colliders.Where(c => !c.isTrigger && c.rigidbody2D == null && c.Holds(t.position, box.size.x, box.size.y)))
						if (floor.transform.position.y + floor.size.y / 2 <= t.position.y)
						{
							t.position = new Vector3(t.position.x, floor.transform.position.y + (floor.size.y + box.size.y) / 2 + .0001f);
							body.velocity.y = 0;
						}
			}
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.Holds(b.transform.position, b.size.x, b.size.y) && now.Add((a, b)) && !contacts.Contains((a, b))) Send(a, b, "Enter2D");
				}
			foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
				Send(a, b, "Exit2D");
			contacts = now;
		}

		static void Send(Collider2D a, Collider2D b, string message)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			message = (trigger ? "OnTrigger" : "OnCollision") + message;
			Host.Send(a.gameObject, message, trigger ? b : new Collision2D { collider = b });
			Host.Send(b.gameObject, message, trigger ? a : new Collision2D { collider = a });
		}
	}
}
