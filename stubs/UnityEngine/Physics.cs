// Plain stand-in for the Unity engine: 2D physics on the game's grid (1 by 1 boxes, line casts,
// deferred moves).
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int (LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask (int value)
		{
			return new LayerMask { value = value };
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	/// <summary>
	/// 1 by 1 around its object's position.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
	}

	public class Rigidbody2D : Component
	{
		bool moving;
		Vector2 target;

		public Vector2 position {
			get { return transform.position; }
		}

		/// <summary>
		/// Takes effect at the next physics step.
		/// </summary>
		public void MovePosition (Vector2 position)
		{
			target = position;
			moving = true;
		}

		internal void Step ()
		{
			if (moving)
				transform.position = new Vector3 (target.x, target.y, transform.position.z);
			moving = false;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public Transform transform {
			get { return collider == null ? null : collider.transform; }
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// The first enabled collider, on an active object in the mask's layers, that the segment
		/// crosses.
		/// </summary>
		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D ();
			float nearest = float.MaxValue;
			foreach (GameObject go in Host.Live ()) {
				if ((layerMask & (1 << go.layer)) == 0)
					continue;
				foreach (Collider2D c in go.GetComponents<Collider2D> ()) {
					float t;
					if (c.enabled && Crosses (start, end, c.transform.position, out t) && t < nearest) {
						nearest = t;
						hit.collider = c;
					}
				}
			}
			return hit;
		}

		static bool Crosses (Vector2 start, Vector2 end, Vector2 center, out float enter)
		{
			float tMin = 0f, tMax = 1f;
			enter = 0f;
			float[] s = { start.x, start.y }, d = { end.x - start.x, end.y - start.y }, c = { center.x, center.y };
			for (int i = 0; i < 2; i++) {
				float low = c[i] - 0.5f, high = c[i] + 0.5f;
				if (d[i] == 0f) {
					if (s[i] < low || s[i] > high)
						return false;
					continue;
				}
				float t1 = (low - s[i]) / d[i], t2 = (high - s[i]) / d[i];
				tMin = Math.Max (tMin, Math.Min (t1, t2));
				tMax = Math.Min (tMax, Math.Max (t1, t2));
				if (tMin > tMax)
					return false;
			}
			enter = tMin;
			return true;
		}
	}
}
