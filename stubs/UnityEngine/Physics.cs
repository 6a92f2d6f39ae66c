// Stand-in for the Unity engine, not Unity: sphere colliders, the ray from a screen point, the camera and the input of a tap or key.
using System.Linq;

namespace UnityEngine
{
	// a sphere of the radius the host sets, around the object's world position
	public class Collider : Component
	{
		bool on = true;
		public float radius = 0.5f;

		// disabling drops the collider's contacts without OnTriggerExit
		public bool enabled
		{
			get => on;
			set
			{
				on = value;
				if (!value)
				{
					Engine.contacts.RemoveAll(c => c.Item1 == this || c.Item2 == this);
				}
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 angularVelocity;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// the enabled collider the ray enters first, skipping layer 2 (Ignore Raycast)
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (GameObject g in GameObject.all)
			{
				Collider c = g.GetComponent<Collider>();
				if (c == null || !c.enabled || !g.activeInHierarchy || g.layer == 2)
				{
					continue;
				}
				Vector3 to = c.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction);
				float miss = to.sqrMagnitude - along * along;
				float enter = along - (float)System.Math.Sqrt(System.Math.Max(0, c.radius * c.radius - miss));
				if (miss <= c.radius * c.radius && along >= 0 && enter < nearest)
				{
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	// An orthographic camera looking along +z. Its rect (the part of the screen it draws to) shows orthographicSize world units
	// above and below the camera's position, and the rect's centre is the camera's position.
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		float units => rect.height * Screen.height / (2 * orthographicSize);
		Vector3 centre => new Vector3((rect.x + rect.width / 2) * Screen.width, (rect.y + rect.height / 2) * Screen.height, 0);

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 world = transform.position + (position - centre) * (1 / units);
			return new Ray(new Vector3(world.x, world.y, transform.position.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 screen = centre + (position - transform.position) * units;
			return new Vector3(screen.x, screen.y, 0);
		}
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;
	}

	public enum KeyCode
	{
		Escape
	}

	// a tap or key handed in by Engine.Tap or Engine.Key is down during the one frame after
	public static class Input
	{
		internal static bool mouse_down;
		internal static KeyCode? key_down;
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouse_down;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key_down == key;
		}
	}
}
