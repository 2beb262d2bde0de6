// Stand-in for the XNA Framework 3.1 (not the real library): BoundingSphere, BoundingBox, Ray and Plane.
using System;
using S = System.Numerics;

namespace Microsoft.Xna.Framework
{
	public struct Plane
	{
		public Vector3 Normal;
		public float D;
		public Plane(Vector3 normal, float d) { Normal = normal; D = d; }
		internal S.Plane N => new S.Plane(Normal.N, D);
		public float DotCoordinate(Vector3 value) => Vector3.Dot(Normal, value) + D;
	}

	public struct BoundingSphere
	{
		public Vector3 Center;
		public float Radius;
		public BoundingSphere(Vector3 center, float radius) { Center = center; Radius = radius; }
		public bool Intersects(BoundingSphere other) => Vector3.DistanceSquared(Center, other.Center) <= (Radius + other.Radius) * (Radius + other.Radius);
	}

	/// <summary>
	/// No constructor here, unlike XNA's BoundingBox(min, max); Min and Max are set as fields.
	/// </summary>
	public struct BoundingBox
	{
		public Vector3 Min, Max;
		public bool Intersects(BoundingBox b) => Min.X <= b.Max.X && Max.X >= b.Min.X && Min.Y <= b.Max.Y && Max.Y >= b.Min.Y && Min.Z <= b.Max.Z && Max.Z >= b.Min.Z;
		public bool Intersects(BoundingSphere s) => Vector3.DistanceSquared(Vector3.Clamp(s.Center, Min, Max), s.Center) <= s.Radius * s.Radius;
	}

	public struct Ray
	{
		public Vector3 Position, Direction;
		public Ray(Vector3 position, Vector3 direction) { Position = position; Direction = direction; }
		// Distance along Direction to the plane, null when parallel or behind.
		public float? Intersects(Plane plane)
		{
			float den = Vector3.Dot(plane.Normal, Direction);
			if (Math.Abs(den) < 1e-6f) return null;
			float t = -plane.DotCoordinate(Position) / den;
			return t < 0 ? (float?)null : t;
		}
		// Slab test: 0 when the ray starts inside, null on a miss.
		public float? Intersects(BoundingBox box)
		{
			float tMin = 0, tMax = float.MaxValue;
			foreach (var (p, d, lo, hi) in new[] { (Position.X, Direction.X, box.Min.X, box.Max.X), (Position.Y, Direction.Y, box.Min.Y, box.Max.Y), (Position.Z, Direction.Z, box.Min.Z, box.Max.Z) })
			{
				if (Math.Abs(d) < 1e-6f) { if (p < lo || p > hi) return null; continue; }
				float t1 = (lo - p) / d, t2 = (hi - p) / d;
				tMin = Math.Max(tMin, Math.Min(t1, t2)); tMax = Math.Min(tMax, Math.Max(t1, t2));
				if (tMin > tMax) return null;
			}
			return tMin;
		}
	}
}
