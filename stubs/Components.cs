// Stand-in for the Unity engine: the built-in components, as plain holders doing what the scripts
// rely on. Nothing renders or sounds; colliders are spheres for Physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float[] layerCullDistances = new float[32];
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public static Camera main { get { return Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// Records what plays.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, time, pitch = 1f;
		public bool loop, isPlaying;
		public List<AudioClip> played = new List<AudioClip>();
		public void Play() { isPlaying = true; played.Add(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public float speed = 1f, time, length;
	}

	// Play keeps isPlaying true for the clip's length at its speed.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		public bool isPlaying { get { return playing != null; } }
		/// <summary>
		/// A name that was never added throws KeyNotFoundException in this stub, while Unity's
		/// indexer gives null instead.
		/// </summary>
		public AnimationState this[string name] { get { return states[name]; } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { length = clip.length }; }
		/// <summary>
		/// An unknown name throws here too, where Unity's Play returns false. A known name always
		/// returns true and replaces whatever was playing.
		/// </summary>
		public bool Play(string animation) { playing = states[animation]; return true; }
		public void Stop() { playing = null; }

		void Update()
		{
			if (playing == null) return;
			playing.time += Time.deltaTime * playing.speed;
			if (playing.time < playing.length) return;
			playing.time = 0f;
			playing = null;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		/// <summary>
		/// A trigger stays set as a true bool here, while Unity resets a trigger once a transition
		/// uses it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
	}

	public class ParticleSystem : Component
	{
		public int emitted;
		public void Emit(int count) { emitted += count; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	// Forces change the velocity over one fixed step, with a mass of 1.
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		/// <summary>
		/// The velocity changes at once here, while Unity applies an added force during the next
		/// physics step.
		/// </summary>
		public void AddRelativeForce(float x, float y, float z) { velocity += transform.rotation * new Vector3(x, y, z) * Time.fixedDeltaTime; }
		public void AddRelativeTorque(float x, float y, float z) { angularVelocity += transform.rotation * new Vector3(x, y, z) * Time.fixedDeltaTime; }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float distance = Vector3.Distance(transform.position, explosionPosition);
			// A radius of zero leaves any body at a distance unmoved here, while in Unity a zero
			// radius applies the full force at any distance.
			if (distance > explosionRadius) return;
			Vector3 direction = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			velocity += direction * explosionForce * (1f - distance / explosionRadius) * Time.fixedDeltaTime;
		}
	}

	// A sphere of radius about transform.position + center.
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public float radius = 0.5f;
		internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
	}

	// Moves on a flat ground at y = 0.
	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0f;
			if (isGrounded) p.y = 0f;
			transform.position = p;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		static IEnumerable<Collider> Colliders() { return Engine.Live().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled); }

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => Vector3.Distance(c.worldCenter, position) <= radius + c.radius).ToArray();
		}

		// The nearest collider along the ray; one that holds the origin is passed over.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders())
			{
				Vector3 o = origin - c.worldCenter;
				float b = Vector3.Dot(o, d), q = Vector3.Dot(o, o) - c.radius * c.radius, disc = b * b - q;
				if (q <= 0f || disc < 0f) continue;
				float t = -b - (float)System.Math.Sqrt(disc);
				if (t < 0f || t > maxDistance || t >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = c };
			}
			return hitInfo.collider != null;
		}
	}
}

namespace UnityEngine.AI
{
	// Walks straight to its destination at its speed, turning to face the way.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool isStopped;
		public Vector3 destination { get; private set; }
		bool hasPath;
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0f; } }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		void Update()
		{
			if (!hasPath || isStopped) return;
			Vector3 way = destination - transform.position;
			if (way.magnitude > 1e-3f) transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0f, way.z));
			transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
		}
	}
}
