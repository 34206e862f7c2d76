using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/* Does the engine's part: loads the scene, takes each typed line as a tap, runs a frame and prints
 * what the screen shows. Application.Quit or the end of input ends it. */
public static class Program {

	private const float FrameTime = 1f / 60f;

	public static void Main () {
		bool quit = false;
		Application.quitting += () => quit = true;
		var scene = new Scene ();
		Frame.Run (FrameTime);
		Print (scene.root);

		string line;
		while (!quit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Trim ().Split (' ', 3);
			KeyCode[] keys = new KeyCode[0];
			try {
				if (words [0] == "type" && words.Length > 1 && scene.root.transform.GetComponentsInChildren<InputField> ().Any (field => field.gameObject.name == words [1])) {
					scene.Type (words [1], words.Length > 2 ? words [2] : "");
				} else if (words [0] == "key" && words.Length > 1 && Enum.TryParse (words [1], out KeyCode key)) {
					keys = new[] { key };
				} else if (words [0] == "wait" && words.Length > 1 && float.TryParse (words [1], out float seconds)) {
					for (float time = FrameTime; time < seconds; time += FrameTime) {
						Frame.Run (FrameTime);
					}
				} else if (!Tap (scene.root, words)) {
					Console.WriteLine ("Cannot route: " + line);
				}
			} catch (Exception exception) {
				// The engine logs an exception thrown by a tap's method and goes on.
				Console.WriteLine ("Exception: " + (exception.InnerException ?? exception).Message);
			}
			Frame.Run (FrameTime, keys);
			Print (scene.root);
		}
	}

	/* "<Object>[/<N>].<Method> [true|false]" calls that public method of the component on the
	 * named object, or on its N-th child, as a button or toggle wired to it does. */
	private static bool Tap (GameObject root, string[] words) {
		int dot = words [0].LastIndexOf ('.');
		if (dot < 0) {
			return false;
		}
		string[] path = words [0].Substring (0, dot).Split ('/');
		GameObject target = Find (root, path [0]);
		if (target != null && path.Length > 1) {
			Transform[] children = target.transform.Cast<Transform> ().ToArray ();
			target = int.TryParse (path [1], out int n) && n >= 1 && n <= children.Length ? children [n - 1].gameObject : null;
		}
		if (target == null) {
			return false;
		}
		string methodName = words [0].Substring (dot + 1);
		foreach (MonoBehaviour behaviour in target.transform.GetComponentsInChildren<MonoBehaviour> ().Where (b => b.gameObject == target)) {
			MethodInfo method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public);
			if (method == null) {
				continue;
			}
			ParameterInfo[] parameters = method.GetParameters ();
			if (parameters.Length == 0) {
				method.Invoke (behaviour, null);
				return true;
			}
			if (parameters.Length == 1 && parameters [0].ParameterType == typeof(bool) && words.Length > 1 && bool.TryParse (words [1], out bool isOn)) {
				method.Invoke (behaviour, new object[] { isOn });
				return true;
			}
		}
		return false;
	}

	private static GameObject Find (GameObject gameObject, string name) {
		if (gameObject.name == name) {
			return gameObject;
		}
		foreach (Transform child in gameObject.transform) {
			GameObject found = Find (child.gameObject, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	/* Each active Text and InputField with its object's name and text, each active Image's sprite,
	 * and the sleep timeout. */
	private static void Print (GameObject root) {
		Console.WriteLine ("----");
		PrintShown (root);
		Console.WriteLine ("Sleep timeout: " + (UnityEngine.Screen.sleepTimeout == SleepTimeout.NeverSleep ? "never sleep" : "system setting"));
	}

	private static void PrintShown (GameObject gameObject) {
		if (!gameObject.activeSelf) {
			return;
		}
		Transform transform = gameObject.transform;
		if (transform.GetComponent<IScreen> () != null) {
			Console.WriteLine ("[" + gameObject.name + "]");
		}
		if (transform.GetComponent<Text> () is Text text) {
			Console.WriteLine (gameObject.name + ": " + text.text);
		}
		if (transform.GetComponent<InputField> () is InputField field) {
			Console.WriteLine (gameObject.name + ": [" + field.text + "]" + (field.interactable ? "" : " read-only"));
		}
		if (transform.GetComponent<Image> () is Image image) {
			Console.WriteLine (gameObject.name + ": <" + image.sprite?.name + ">");
		}
		foreach (Transform child in transform) {
			PrintShown (child.gameObject);
		}
	}
}
