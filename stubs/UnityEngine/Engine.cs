// Stand-in for Unity: objects, components, coroutines and the frame loop, with only what the scripts call.
// Engine.Step and Input.Press are the host's part: they do what Unity's player loop and a mouse would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public string name;

		internal virtual bool alive => true;

		/// <summary>
		/// Clones here are always active and get OnEnable even when the original is inactive,
		/// unlike Unity, where a clone keeps the original's active state; only GameObjects can be
		/// copied here.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components) {
				copy.components.Add(component.CopyTo(copy));
			}
			foreach (Component component in copy.components) {
				component.Call("OnEnable");
			}
			return copy;
		}

		/// <summary>
		/// Removal is immediate here, while Unity destroys the object after the current Update
		/// loop.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject gameObject = (GameObject)obj;
			gameObject.SetActive(false);
			gameObject.destroyed = true;
			SceneManager.objects.Remove(gameObject);
		}

		public static implicit operator bool(Object obj) => !(obj is null) && obj.alive;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object obj && this == obj;
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			SceneManager.objects.Add(this);
		}

		internal override bool alive => !destroyed;

		public static GameObject Find(string name) => SceneManager.objects.Find(o => o.active && o.name == name);

		/// <summary>
		/// Turning an object back on calls no OnEnable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
			if (!value) {
				foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>()) {
					behaviour.StopAllCoroutines();
				}
			}
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// No Awake is called here, unlike Unity, which calls Awake before OnEnable.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			if (active) {
				component.Call("OnEnable");
			}
			return component;
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
				behaviour.Call(methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool alive => gameObject.alive;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal object Call(string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object[] arguments = method?.GetParameters().Length == 1 ? new[] { value } : null;
			return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}

		internal virtual Component CopyTo(GameObject copy) {
			Component component = (Component)MemberwiseClone();
			component.gameObject = copy;
			return component;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		class Routine {
			public IEnumerator steps;
			public int frame;
			public float due;
		}

		List<Routine> routines = new List<Routine>();
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Routine running = new Routine { steps = routine };
			routines.Add(running);
			Advance(running);
		}

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));
		public void StopAllCoroutines() => routines.Clear();

		internal void Resume() {
			foreach (Routine routine in routines.ToArray()) {
				if (routines.Contains(routine) && routine.frame < Engine.frame && routine.due <= Time.time) {
					Advance(routine);
				}
			}
		}

		void Advance(Routine routine) {
			if (!routine.steps.MoveNext()) {
				routines.Remove(routine);
				return;
			}
			routine.frame = Engine.frame;
			routine.due = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0f);
		}

		internal override Component CopyTo(GameObject copy) {
			MonoBehaviour behaviour = (MonoBehaviour)base.CopyTo(copy);
			behaviour.routines = new List<Routine>();
			behaviour.started = false;
			return behaviour;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Engine {
		internal static int frame;

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			frame++;
			ForEachRunning(behaviour => {
				if (!behaviour.started) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			});
			ForEachRunning(behaviour => {
				if (behaviour.started) {
					behaviour.Call("Update");
				}
			});
			ForEachRunning(behaviour => behaviour.Resume());
			Input.Clear();
		}

		static void ForEachRunning(Action<MonoBehaviour> action) {
			foreach (MonoBehaviour behaviour in SceneManager.objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) {
				if (behaviour.gameObject.active && behaviour.enabled) {
					action(behaviour);
				}
			}
		}
	}

	public static class Input {
		static readonly HashSet<int> pressed = new HashSet<int>();

		/// <summary>
		/// Always zero here, so touch input never happens; Unity reports the current touches.
		/// </summary>
		public static int touchCount => 0;
		public static Vector3 mousePosition { get; private set; }

		public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));
		public static bool GetMouseButtonDown(int button) => pressed.Contains(button);

		public static void Press(int button, Vector3 screenPoint) {
			mousePosition = screenPoint;
			pressed.Add(button);
		}

		internal static void Clear() => pressed.Clear();
	}

	public struct Touch {
		public TouchPhase phase;
	}

	public enum TouchPhase { Began }
}
