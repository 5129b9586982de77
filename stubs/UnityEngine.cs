// Stand-in for the Unity engine, which is not rebuilt: a scene of named objects with components,
// and only the engine calls that GameManager, the example and the tests make.
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class Component {
		public GameObject gameObject;
	}

	public class CanvasGroup : Component {
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class MonoBehaviour : Component {
		// Runs the routine to its end on this thread; each `yield return null` waits one frame.
		public void StartCoroutine(IEnumerator routine) {
			while (routine.MoveNext()) {
				if (routine.Current == null) Thread.Sleep(16);
			}
		}

		public static void print(object message) {
			Console.WriteLine(message);
		}
	}

	public class GameObject {
		internal static List<GameObject> scene = new List<GameObject>();

		public string name;
		public string tag;
		private bool active = true;
		private List<Component> components = new List<Component>();

		/// <summary>
		/// Drops every object of the scene, as loading another scene does.
		/// </summary>
		public static void NewScene() {
			scene = new List<GameObject>();
		}

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
		}

		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name) {
			return scene.FirstOrDefault(o => o.active && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.Where(o => o.active && o.tag == tag).ToArray();
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each component that has it.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component component in components.ToArray()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (method != null) method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		// No browser here: prints the URL that one would open.
		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}
	}
}
