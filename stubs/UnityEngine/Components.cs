// Stand-in for Unity's built-in components: an orthographic camera, sprites, sound, light, particles and 2D contacts.
// Nothing is drawn, played or simulated: each keeps the state that the scripts set and read.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public int pixelWidth = 800;
		public int pixelHeight = 600;

		public static Camera main => SceneManager.objects.Where(o => o.active && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		float halfWidth => orthographicSize * pixelWidth / pixelHeight;

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 offset = position - transform.position;
			return new Vector3(offset.x / halfWidth / 2f + 0.5f, offset.y / orthographicSize / 2f + 0.5f, offset.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) =>
			transform.position + new Vector3((position.x - 0.5f) * 2f * halfWidth, (position.y - 0.5f) * 2f * orthographicSize, position.z);

		public Vector3 ScreenToWorldPoint(Vector3 position) =>
			ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1f, 1f, 1f, 1f);

		public Bounds bounds {
			get {
				Vector3 scale = transform.localScale;
				return new Bounds { center = transform.position, size = new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)) };
			}
		}

		/// <summary>
		/// Only the centre is tested against the main camera here; Unity counts a renderer visible
		/// while any camera renders part of it.
		/// </summary>
		public bool isVisible {
			get {
				Camera camera = Camera.main;
				if (camera == null) {
					return false;
				}
				Vector3 point = camera.WorldToViewportPoint(transform.position);
				return point.x >= 0f && point.x <= 1f && point.y >= 0f && point.y <= 1f;
			}
		}
	}

	public class Animator : Behaviour {
		public string state;

		public void Play(string stateName) {
			state = stateName;
		}
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}

	public class Light : Behaviour { }

	public class ParticleSystem : Component {
		public float duration = 1f;
		float enabledAt;

		void OnEnable() {
			enabledAt = Time.time;
		}

		/// <summary>
		/// Ends duration seconds after OnEnable here, whatever the particles do, unlike Unity,
		/// which checks for live particles.
		/// </summary>
		public bool IsAlive(bool withChildren) => Time.time < enabledAt + duration;
	}

	public class Collider2D : Behaviour { }

	public class Collision2D {
		public GameObject gameObject { get; }

		public Collision2D(GameObject other) {
			gameObject = other;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) { }
	}
}
