// Stand-in for the Unity engine's runtime: the frame loop, coroutines, scene loads, prefabs,
// Time, Debug, PlayerPrefs (in memory), Application, Input and the script attributes. Engine is
// the host's part: it holds the scene, runs frames and calls back the host to build a scene.
// Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static List<GameObject> Scene = new List<GameObject>();
		/// <summary>
		/// Builds the named scene's objects and sets their inspector values.
		/// </summary>
		public static Action<string> BuildScene;
		public static List<string> Errors = new List<string>();
		public static int frameCount;
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Object> doomed = new List<Object>();
		static string levelToLoad;
		static bool inFrame;

		public static void Reset(){
			Scene.Clear();
			Errors.Clear();
			coroutines.Clear();
			doomed.Clear();
			frameCount = 0;
			PlayerPrefs.DeleteAll();
			Resources.prefabs.Clear();
			AudioListener.volume = 1;
			Input.mousePosition = Vector3.zero;
			Application.lastURL = null;
		}

		/// <summary>
		/// One frame: Awake of new scripts on active objects, Start of enabled ones, FixedUpdate and
		/// Update, then coroutines; destroys and a scene load happen at its end.
		/// </summary>
		public static void Frame(){
			inFrame = true;
			foreach(MonoBehaviour mb in Scripts().Where(s => !s.awoken)){
				mb.awoken = true;
				Call(mb, "Awake");
			}
			foreach(MonoBehaviour mb in Scripts().Where(s => s.awoken && !s.started && s.enabled)){
				mb.started = true;
				Call(mb, "Start");
			}
			foreach(string step in new[] { "FixedUpdate", "Update" })
				foreach(MonoBehaviour mb in Scripts().Where(s => s.started && s.enabled))
					if(mb.gameObject.activeInHierarchy && mb.gameObject.components.Contains(mb))
						Call(mb, step);
			foreach(Coroutine c in coroutines.ToArray()){
				if(c.owner.gameObject.destroyed)
					coroutines.Remove(c);
				else if(c.resumeFrame <= frameCount && Time.time + 0.0001f >= c.resumeTime)
					c.Step();
			}
			inFrame = false;
			Flush();
			Input.buttonDown = -1;
			Input.keyDown = KeyCode.None;
			frameCount++;
		}

		public static void Frames(int count){
			for(int i = 0; i < count; i++)
				Frame();
		}

		static MonoBehaviour[] Scripts(){
			return Scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}

		/// <summary>
		/// Calls a script's method by name, as the engine does; an exception is logged and the
		/// caller goes on.
		/// </summary>
		public static void Call(MonoBehaviour target, string method, object value = null){
			MethodInfo mi = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(mi == null || mi.GetParameters().Length > 1)
				return;
			try {
				mi.Invoke(target, mi.GetParameters().Length == 1 ? new[] { value } : null);
			} catch(TargetInvocationException e){
				Debug.LogException(e.InnerException);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine){
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void Destroy(Object obj){
			doomed.Add(obj);
			if(!inFrame)
				Flush();
		}

		internal static void LoadLevel(string name){
			levelToLoad = name;
			if(!inFrame)
				Flush();
		}

		static void Flush(){
			foreach(Object obj in doomed.ToArray()){
				if(obj is GameObject go)
					Remove(go);
				else if(obj is Component c)
					c.gameObject.components.Remove(c);
			}
			doomed.Clear();
			if(levelToLoad != null){
				Application.loadedLevelName = levelToLoad;
				levelToLoad = null;
				foreach(GameObject go in Scene.Where(go => !go.transform.root.gameObject.kept).ToArray())
					Remove(go);
				if(BuildScene != null)
					BuildScene(Application.loadedLevelName);
			}
		}

		static void Remove(GameObject go){
			go.destroyed = true;
			Scene.Remove(go);
			foreach(Transform child in go.transform.children.ToArray())
				Remove(child.gameObject);
			coroutines.RemoveAll(c => c.owner.gameObject == go);
		}

		/// <summary>
		/// Copies an object with its children and components. Public and [SerializeField] fields are
		/// copied, lists and arrays anew; other fields keep their initial values.
		/// </summary>
		internal static GameObject Clone(GameObject original, Transform parent){
			GameObject go = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			go.tag = original.tag;
			go.SetActive(original.activeSelf);
			go.transform.position = original.transform.position;
			go.transform.parent = parent;
			go.transform.eulerAngles = original.transform.eulerAngles;
			foreach(Component c in original.components.Where(c => !(c is Transform))){
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				for(Type t = c.GetType(); t != typeof(Component); t = t.BaseType){
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
						if(!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
							continue;
						object value = f.GetValue(c);
						if(value is IList list && !(value is Array))
							value = Activator.CreateInstance(f.FieldType, list);
						else if(value is Array array)
							value = array.Clone();
						f.SetValue(copy, value);
					}
				}
				copy.gameObject = go;
				go.components.Add(copy);
			}
			foreach(Transform child in original.transform.children)
				Clone(child.gameObject, go.transform);
			return go;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resumeFrame;
		internal float resumeTime;

		/// <summary>
		/// Runs to the next yield: null waits a frame, WaitForSeconds game time.
		/// </summary>
		internal void Step(){
			bool more;
			try {
				more = routine.MoveNext();
			} catch(Exception e){
				Debug.LogException(e);
				more = false;
			}
			if(!more)
				Engine.coroutines.Remove(this);
			resumeFrame = Engine.frameCount + 1;
			resumeTime = more && routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public class AsyncOperation {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	/// <summary>
	/// A fixed step of 0.02 seconds a frame.
	/// </summary>
	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frameCount * 0.02f; } }
	}

	public static class Debug {
		public static void Log(object message){
			Console.Error.WriteLine(message);
		}

		public static void LogException(Exception exception){
			Engine.Errors.Add(exception.GetType().Name + ": " + exception.Message);
			Console.Error.WriteLine(exception);
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0){
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value){
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue = ""){
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString(string key, string value){
			values[key] = value;
		}

		public static void DeleteAll(){
			values.Clear();
		}
	}

	public static class Application {
		public static string loadedLevelName = "";
		/// <summary>
		/// The last address OpenURL was given; it is logged, nothing is opened.
		/// </summary>
		public static string lastURL;

		public static void LoadLevel(string name){
			Engine.LoadLevel(name);
		}

		/// <summary>
		/// Builds the named scene's objects beside the current ones.
		/// </summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string name){
			if(Engine.BuildScene != null)
				Engine.BuildScene(name);
			return new AsyncOperation();
		}

		public static void OpenURL(string url){
			lastURL = url;
			Debug.Log("OpenURL: " + url);
		}
	}

	public enum KeyCode {
		None, Space
	}

	/// <summary>
	/// The host sets the mouse position and what went down this frame.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static int buttonDown = -1;
		public static KeyCode keyDown = KeyCode.None;

		public static bool GetMouseButtonDown(int button){
			return buttonDown == button;
		}

		public static bool GetKeyDown(KeyCode key){
			return keyDown == key;
		}
	}

	public static class Resources {
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>
		/// The host registers a prefab: it leaves the scene and is found by its path.
		/// </summary>
		public static void Register(string path, GameObject prefab){
			foreach(GameObject go in Engine.Scene.Where(go => go.transform.root == prefab.transform).ToArray())
				Engine.Scene.Remove(go);
			prefabs[path] = prefab;
		}

		public static Object Load(string path, Type systemTypeInstance){
			return prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
		}
	}
}
