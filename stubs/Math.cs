// Stand-in for the Unity engine (not the engine itself): vectors, rotations, rays and planes,
// Mathf and Random. System.Numerics does the quaternion math.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var toTarget = target - current;
			var distance = toTarget.magnitude;
			return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget / distance * maxDistanceDelta;
		}

		/// <summary> A critically damped spring toward the target, reaching it in about smoothTime. </summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			// Unlike Unity's SmoothDamp, this one takes no maxSpeed and has no step that stops it
			// overshooting the target.
			var omega = 2f / Math.Max(0.0001f, smoothTime);
			var x = omega * Time.deltaTime;
			var decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			var change = current - target;
			var temp = (currentVelocity + change * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - temp * omega) * decay;
			return target + (change + temp) * decay;
		}

		internal N.Vector3 num => new N.Vector3(x, y, z);
		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	public struct Quaternion
	{
		internal N.Quaternion q;

		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

		/// <summary> Degrees about Z, then X, then Y. </summary>
		public static Quaternion Euler(Vector3 euler) => new Quaternion
		{
			q = N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad)
		};

		public Vector3 eulerAngles
		{
			get
			{
				var f = this * Vector3.forward;
				var r = this * Vector3.right;
				var u = this * Vector3.up;
				return new Vector3(Degrees(Math.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(r.y, u.y)));
			}
		}

		static float Degrees(double radians) => (float)((radians / Mathf.Deg2Rad + 360) % 360);

		/// <summary> Looks along the direction with the world's up as up; a zero direction gives identity. </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			var z = N.Vector3.Normalize(forward.num);
			var x = N.Vector3.Cross(N.Vector3.UnitY, z);
			if (forward.magnitude < 1e-5f || x.Length() < 1e-5f) return identity;
			x = N.Vector3.Normalize(x);
			var y = N.Vector3.Cross(z, x);
			var m = new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(m) };
		}

		public static Quaternion Inverse(Quaternion rotation) => new Quaternion { q = N.Quaternion.Inverse(rotation.q) };
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = N.Quaternion.Concatenate(b.q, a.q) };
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(N.Vector3.Transform(point.num, rotation.q));
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		/// <summary> False for a ray parallel to the plane or pointing away from it. </summary>
		public bool Raycast(Ray ray, out float enter)
		{
			var along = Vector3.Dot(ray.direction, normal);
			enter = Math.Abs(along) < 1e-6f ? 0 : -(Vector3.Dot(ray.origin, normal) + distance) / along;
			return enter > 0;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		/// <summary>
		/// The floor near zero is 1e-5 here. Unity uses 8 times Mathf.Epsilon, so this stub treats
		/// far more tiny values as equal.
		/// </summary>
		public static bool Approximately(float a, float b) => Math.Abs(a - b) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1e-5f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float value => (float)random.NextDouble();
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + value * (maxInclusive - minInclusive);
	}
}
