// Stand-in for Unity's engine: the axis-aligned bounding box.
namespace UnityEngine
{
	public struct Bounds
	{
		private Vector3 boundsCenter;
		private Vector3 boundsExtents;

		public Bounds(Vector3 center, Vector3 size)
		{
			boundsCenter = center;
			boundsExtents = size * 0.5f;
		}

		public Vector3 center
		{
			get { return boundsCenter; }
			set { boundsCenter = value; }
		}

		public Vector3 size
		{
			get { return boundsExtents * 2f; }
			set { boundsExtents = value * 0.5f; }
		}

		public Vector3 extents
		{
			get { return boundsExtents; }
			set { boundsExtents = value; }
		}

		public Vector3 min
		{
			get { return boundsCenter - boundsExtents; }
			set { SetMinMax(value, max); }
		}

		public Vector3 max
		{
			get { return boundsCenter + boundsExtents; }
			set { SetMinMax(min, value); }
		}

		private void SetMinMax(Vector3 lower, Vector3 upper)
		{
			boundsExtents = (upper - lower) * 0.5f;
			boundsCenter = lower + boundsExtents;
		}

		public bool Contains(Vector3 point)
		{
			Vector3 lower = min, upper = max;
			return point.x >= lower.x && point.x <= upper.x && point.y >= lower.y && point.y <= upper.y
				&& point.z >= lower.z && point.z <= upper.z;
		}

		public bool IntersectRay(Ray ray)
		{
			float distance;
			return IntersectRay(ray, out distance);
		}

		// Slab method: distance to where the ray enters the box, 0 when it starts inside.
		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = 0f, far = Mathf.Infinity;
			Vector3 o = ray.origin, d = ray.direction, lower = min, upper = max;
			distance = 0f;
			if (!Slab(o.x, d.x, lower.x, upper.x, ref near, ref far)
				|| !Slab(o.y, d.y, lower.y, upper.y, ref near, ref far)
				|| !Slab(o.z, d.z, lower.z, upper.z, ref near, ref far))
				return false;
			distance = near;
			return true;
		}

		private static bool Slab(float origin, float direction, float lower, float upper, ref float near, ref float far)
		{
			if (direction == 0f)
				return origin >= lower && origin <= upper;
			float t1 = (lower - origin) / direction;
			float t2 = (upper - origin) / direction;
			if (t1 > t2)
			{
				float t = t1;
				t1 = t2;
				t2 = t;
			}
			near = Mathf.Max(near, t1);
			far = Mathf.Min(far, t2);
			return near <= far;
		}
	}
}
