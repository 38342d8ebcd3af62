// Stand-in for the Unity engine: Camera, Ray, Collider, Physics.Raycast (a touch hits the control under it) and Rigidbody.
namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	public struct Ray
	{
		public Vector3 origin;

		public Ray(Vector3 origin)
		{
			this.origin = origin;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		public Ray ScreenPointToRay(Vector3 screenPos)
		{
			return new Ray(screenPos);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		// The first enabled collider, on an active scene object, whose box (x and y, size / 2 about
		// its position) holds the ray's origin; maxDistance is not used.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (!go.InScene || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
				{
					if (!(c is Collider col) || !col.enabled || c.destroyed)
						continue;
					Vector3 p = go.transform.position;
					if (Mathf.Abs(p.x - ray.origin.x) <= col.size.x / 2f && Mathf.Abs(p.y - ray.origin.y) <= col.size.y / 2f)
					{
						hit.collider = col;
						return true;
					}
				}
			}
			return false;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public Vector3 velocity;
		public bool isKinematic;
		Vector3 acceleration;
		Vector3 velocityChange;

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: acceleration += force / mass; break;
				case ForceMode.Acceleration: acceleration += force; break;
				case ForceMode.Impulse: velocityChange += force / mass; break;
				case ForceMode.VelocityChange: velocityChange += force; break;
			}
		}

		// One fixed step: forces, then drag, then motion.
		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				velocity += acceleration * dt + velocityChange;
				velocity *= Mathf.Max(0f, 1f - dt * drag);
				transform.position += velocity * dt;
			}
			acceleration = Vector3.zero;
			velocityChange = Vector3.zero;
		}
	}
}
