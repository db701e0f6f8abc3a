// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Color, Mathf, Random,
// Ray, RaycastHit, Plane, Bounds, GeometryUtility): only what the game's scripts call. Not Unity
// itself.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static Vector2 up { get { return new Vector2(0, 1); } }

		public static implicit operator Vector2(Vector3 v){
			return new Vector2(v.x, v.y);
		}

		/// <summary>
		/// The unsigned angle in degrees, 0 to 180.
		/// </summary>
		public static float Angle(Vector2 from, Vector2 to){
			double len = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			if(len < 1e-15)
				return 0;
			double cos = Math.Clamp((from.x * to.x + from.y * to.y) / len, -1, 1);
			return (float)(Math.Acos(cos) * 180 / Math.PI);
		}

		public static float Distance(Vector2 a, Vector2 b){
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a){ return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Dot(Vector3 a, Vector3 b){
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public override string ToString(){
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	/// <summary>
	/// Kept as Euler angles in degrees, applied z, then x, then y, as the engine does.
	/// </summary>
	public struct Quaternion {
		Vector3 angles;

		public static Quaternion Euler(float x, float y, float z){
			return Euler(new Vector3(x, y, z));
		}

		public static Quaternion Euler(Vector3 euler){
			Quaternion q = new Quaternion();
			q.angles = euler;
			return q;
		}

		public Vector3 eulerAngles { get { return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); } }
		public Vector3 forward { get { return this * new Vector3(0, 0, 1); } }

		static float Wrap(float a){
			a %= 360;
			return a < 0 ? a + 360 : a;
		}

		public static Vector3 operator *(Quaternion q, Vector3 v){
			double x = q.angles.x * Math.PI / 180, y = q.angles.y * Math.PI / 180, z = q.angles.z * Math.PI / 180;
			double x1 = v.x * Math.Cos(z) - v.y * Math.Sin(z), y1 = v.x * Math.Sin(z) + v.y * Math.Cos(z);
			double y2 = y1 * Math.Cos(x) - v.z * Math.Sin(x), z2 = y1 * Math.Sin(x) + v.z * Math.Cos(x);
			return new Vector3((float)(x1 * Math.Cos(y) + z2 * Math.Sin(y)), (float)y2, (float)(-x1 * Math.Sin(y) + z2 * Math.Cos(y)));
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf {
		public static float Abs(float f){ return Math.Abs(f); }
		public static int RoundToInt(float f){ return (int)Math.Round(f); }
		public static int CeilToInt(float f){ return (int)Math.Ceiling(f); }

		public static bool Approximately(float a, float b){
			return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), 1E-45f * 8);
		}
	}

	/// <summary>
	/// Seeded differently on each run, as the engine does; a host that must repeat a draw sets seed.
	/// </summary>
	public static class Random {
		static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>
		/// From min up to max, max excluded.
		/// </summary>
		public static int Range(int min, int max){
			return max <= min ? min : generator.Next(min, max);
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction){
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public struct Bounds {
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size){
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size * 0.5f; } }
	}

	/// <summary>
	/// A point p lies on the normal's side when Dot(normal, p) + distance &gt;= 0.
	/// </summary>
	public struct Plane {
		public Vector3 normal;
		public float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint){
			normal = inNormal;
			distance = -Vector3.Dot(inNormal, inPoint);
		}
	}

	public static class GeometryUtility {
		/// <summary>
		/// The six planes of the camera's view, normals pointing inward: left, right, bottom, top,
		/// near and far.
		/// </summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera){
			Quaternion rot = camera.transform.rotation;
			Vector3 f = rot * new Vector3(0, 0, 1), r = rot * new Vector3(1, 0, 0), u = rot * new Vector3(0, 1, 0);
			double v = camera.fieldOfView * Math.PI / 360, h = Math.Atan(Math.Tan(v) * camera.aspect);
			float ch = (float)Math.Cos(h), sh = (float)Math.Sin(h), cv = (float)Math.Cos(v), sv = (float)Math.Sin(v);
			Vector3 p = camera.transform.position;
			return new Plane[] {
				new Plane(r * ch + f * sh, p), new Plane(-r * ch + f * sh, p),
				new Plane(u * cv + f * sv, p), new Plane(-u * cv + f * sv, p),
				new Plane(f, p + f * camera.nearClipPlane), new Plane(-f, p + f * camera.farClipPlane)
			};
		}

		/// <summary>
		/// False when the box lies wholly behind any one plane.
		/// </summary>
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds){
			Vector3 e = bounds.extents;
			foreach(Plane pl in planes){
				Vector3 n = pl.normal;
				Vector3 far = bounds.center + new Vector3(n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z);
				if(Vector3.Dot(n, far) + pl.distance < 0)
					return false;
			}
			return true;
		}
	}
}
