// Stand-in for the Unity engine: 2D physics, triggers only. Bodies move by their velocity; colliders
// are axis-aligned boxes, and a pair that starts to overlap sends OnTriggerEnter2D to both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public abstract class Collider2D : Behaviour
	{
		internal abstract Vector2 Size { get; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override Vector2 Size
		{
			get { return size; }
		}
	}

	/// <summary>
	/// Taken as a 1 × 1 box.
	/// </summary>
	public class PolygonCollider2D : Collider2D
	{
		internal override Vector2 Size
		{
			get { return new Vector2(1f, 1f); }
		}
	}

	internal static class Physics2D
	{
		static HashSet<Tuple<Collider2D, Collider2D>> mTouching = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static void Step(float deltaTime)
		{
			foreach (Rigidbody2D body in Host.Components.OfType<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy))
				body.transform.position = body.transform.position + (Vector3)body.velocity * deltaTime;

			List<Collider2D> colliders = Host.Components.OfType<Collider2D>().Where(c => c.isActiveAndEnabled).ToList();
			var touching = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i];
					Collider2D b = colliders[j];
					if (!a.isActiveAndEnabled || !b.isActiveAndEnabled || !Overlap(a, b) || IsAncestor(a.transform, b.transform) || IsAncestor(b.transform, a.transform))
						continue;
					var pair = Tuple.Create(a, b);
					touching.Add(pair);
					if (mTouching.Contains(pair))
						continue;
					foreach (Component c in a.gameObject.mComponents.ToList())
						Host.Send(c, "OnTriggerEnter2D", b);
					foreach (Component c in b.gameObject.mComponents.ToList())
						Host.Send(c, "OnTriggerEnter2D", a);
				}
			}
			mTouching = touching;
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			Vector3 pa = a.transform.position;
			Vector3 pb = b.transform.position;
			return Math.Abs(pa.x - pb.x) * 2f < a.Size.x + b.Size.x && Math.Abs(pa.y - pb.y) * 2f < a.Size.y + b.Size.y;
		}

		/// <summary>
		/// True when a is b or one of its parents: the two are one body.
		/// </summary>
		static bool IsAncestor(Transform a, Transform b)
		{
			for (Transform t = b; !ReferenceEquals(t, null); t = t.parent)
			{
				if (ReferenceEquals(t, a))
					return true;
			}
			return false;
		}
	}
}
