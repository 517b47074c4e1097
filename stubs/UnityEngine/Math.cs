// Stand-in for the Unity engine: vectors, rotations and Mathf.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b)
		{
			var d = a - b;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float d = Distance(current, target);
			return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	// Kept as Euler angles in degrees; the scripts never roll, so z is left out of turning a vector.
	public struct Quaternion
	{
		/// <summary>
		/// Zero angles act as no rotation, so a default Quaternion here turns nothing, while
		/// Unity's default is all zeros, not the identity.
		/// </summary>
		public Vector3 eulerAngles;

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float pitch = q.eulerAngles.x * Mathf.Deg2Rad, yaw = q.eulerAngles.y * Mathf.Deg2Rad;
			float y = v.y * MathF.Cos(pitch) - v.z * MathF.Sin(pitch), z = v.y * MathF.Sin(pitch) + v.z * MathF.Cos(pitch);
			return new Vector3(v.x * MathF.Cos(yaw) + z * MathF.Sin(yaw), y, z * MathF.Cos(yaw) - v.x * MathF.Sin(yaw));
		}

		/// <summary>
		/// Unity prints the four x, y, z, w components instead.
		/// </summary>
		public override string ToString() => eulerAngles.ToString();
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Floor(float f) => MathF.Floor(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}
}
