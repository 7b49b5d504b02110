// Stand-in for Unity's value types and small helpers (UnityEngine 4.x), as far as the game's
// scripts call them.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 operator +(Vector2 a, Vector2 b){ return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b){ return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d){ return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString(){ return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask){ return mask.value; }
		public static implicit operator LayerMask(int value){ return new LayerMask { value = value }; }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		public static float MoveTowards(float current, float target, float maxDelta){
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	/// <summary>
	/// Range(float) can never return b here, because NextDouble stays below 1; Unity's float Range
	/// includes both ends.
	/// </summary>
	public static class Random {
		static System.Random generator = new System.Random();

		/// <summary>
		/// Between a and b, in either order.
		/// </summary>
		public static float Range(float a, float b){ return a + (b - a) * (float)generator.NextDouble(); }

		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int Range(int min, int max){ return generator.Next(min, max); }
	}
}
