// Stand-in for the Unity engine: box colliders, triggers' overlap test, line casts and layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
	}

	/// <summary>A box about the object's position that turns with the object's yaw.</summary>
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 min => transform.position - Extents();
		internal Vector3 max => transform.position + Extents();

		Vector3 Extents() {
			double angle = transform.eulerAngles.y * Math.PI / 180;
			float cos = Math.Abs((float)Math.Cos(angle)), sin = Math.Abs((float)Math.Sin(angle));
			return new Vector3(cos * size.x + sin * size.z, size.y, sin * size.x + cos * size.z) * 0.5f;
		}

		internal bool Overlaps(BoxCollider other) {
			Vector3 aMin = min, aMax = max, bMin = other.min, bMax = other.max;
			for (int i = 0; i < 3; i++)
				if (aMin[i] >= bMax[i] || bMin[i] >= aMax[i])
					return false;
			return true;
		}

		internal bool Contains(Vector3 point) {
			Vector3 low = min, high = max;
			for (int i = 0; i < 3; i++)
				if (point[i] < low[i] || point[i] > high[i])
					return false;
			return true;
		}

		/// <summary>Where the segment enters the box, as a fraction of its length.</summary>
		internal bool Crosses(Vector3 start, Vector3 end, out float enter) {
			Vector3 low = min, high = max;
			enter = 0;
			float exit = 1;
			for (int i = 0; i < 3; i++) {
				float step = end[i] - start[i];
				if (step == 0) {
					if (start[i] < low[i] || start[i] > high[i])
						return false;
					continue;
				}
				float near = (low[i] - start[i]) / step, far = (high[i] - start[i]) / step;
				enter = Math.Max(enter, Math.Min(near, far));
				exit = Math.Min(exit, Math.Max(near, far));
				if (enter > exit)
					return false;
			}
			return true;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		internal static IEnumerable<BoxCollider> Active() {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider>();
		}

		/// <summary>
		/// The nearest collider on a layer of the mask that the segment crosses, triggers included;
		/// colliders that hold the start point are not hit.
		/// </summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Active())
				if ((layerMask & 1 << box.gameObject.layer) != 0 && !box.Contains(start) && box.Crosses(start, end, out float enter) && enter < nearest) {
					nearest = enter;
					hitInfo.collider = box;
				}
			return hitInfo.collider != null;
		}
	}

	public static class LayerMask {
		/// <summary>Unity's built-in layers, then the project's own from layer 8.</summary>
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Hit" };

		public static int NameToLayer(string layerName) {
			return Array.IndexOf(layers, layerName);
		}
	}
}
