// Stand-in for Unity's 2D and 3D physics and camera (UnityEngine 4.x): rectangles on x and y, hit
// tests and stored velocities. No motion is simulated: no gravity, and velocity is not applied.
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// A rectangle of size, centred on its transform.
	/// </summary>
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);
	}

	/// <summary>
	/// 3D collider: the same rectangle test on x and y.
	/// </summary>
	public class Collider : Behaviour {
		public Vector2 size = new Vector2(1, 1);
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public bool fixedAngle = true;

		public void AddForce(Vector2 force){ velocity = velocity + force * Time.fixedDeltaTime; }
		public void AddTorque(float torque){ angularVelocity += torque * Time.fixedDeltaTime; }
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction){ this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit { public Transform transform; }
	public struct RaycastHit2D { public Collider2D collider; }

	public static class Physics2D {
		/// <summary>
		/// The collider whose rectangle holds the ray's origin, nearest the camera (smallest z).
		/// </summary>
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance){
			return new RaycastHit2D { collider = Engine.Live<Collider2D>().Where(c => Engine.Holds(c.transform, c.size, ray.origin, 0)).OrderBy(c => c.transform.position.z).FirstOrDefault() };
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask){
			return Engine.Live<Collider2D>().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Engine.Holds(c.transform, c.size, point, radius));
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit){
			Collider nearest = Engine.Live<Collider>().Where(c => Engine.Holds(c.transform, c.size, ray.origin, 0)).OrderBy(c => c.transform.position.z).FirstOrDefault();
			hit = new RaycastHit { transform = nearest ? nearest.transform : null };
			return nearest;
		}
	}

	/// <summary>
	/// Sees the world from its own position, one world unit to a screen unit.
	/// </summary>
	public class Camera : Behaviour {
		public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

		public Ray ScreenPointToRay(Vector3 position){
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
		}
	}
}
