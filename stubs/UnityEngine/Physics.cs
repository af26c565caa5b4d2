// Plain stand-in for Unity's physics (colliders, raycasts, CharacterController over a ground plane at y = 0): only what the scripts call.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public bool isGrounded;
		/// <summary>
		/// Move stops only at the plane y = 0 and passes through every collider, unlike Unity's
		/// CharacterController, which colliders block.
		/// </summary>
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0f;
			if (isGrounded)
			{
				p.y = 0f;
			}
			transform.position = p;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public bool freezeRotation;
		public Vector3 velocity;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction / direction.magnitude;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform => collider.transform;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	// Collision messages are sent by the host, as Unity's physics would.
	public class Collision
	{
		public Transform transform;
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public class ControllerColliderHit
	{
		public Transform transform;
		public Collider collider;
		public Vector3 normal;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		// Hits the nearest collider ahead within maxDistance whose position lies within 0.5 of the ray.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			foreach (Collider c in GameObject.Live<Collider>())
			{
				Vector3 d = c.transform.position - ray.origin;
				float along = Vector3.Dot(d, ray.direction);
				if (c.enabled && along > 0f && along <= maxDistance && (d - ray.direction * along).magnitude <= 0.5f && (hitInfo.collider == null || along < hitInfo.distance))
				{
					hitInfo = new RaycastHit { collider = c, distance = along };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider2D : Component
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		// Hits the box that holds the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (BoxCollider2D box in GameObject.Live<BoxCollider2D>())
			{
				Vector3 p = box.transform.position;
				if (Math.Abs(origin.x - p.x) <= box.size.x / 2f && Math.Abs(origin.y - p.y) <= box.size.y / 2f)
				{
					return new RaycastHit2D { collider = box };
				}
			}
			return default(RaycastHit2D);
		}
	}
}
