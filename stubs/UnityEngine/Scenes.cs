// Stands in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode), AsyncOperation, and the scene
// loader's fill of unset serialized fields (Filler).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
		internal void Finish() { progress = 1; isDone = true; }
	}

	// Fills what a scene or prefab leaves unset, as the engine's loader does.
	internal static class Filler
	{
		internal static void Fill(Component c, int depth) => FillFields(c, c, depth, 0);
		// Fields that the scene leaves empty on purpose: the scripts set them at run time.
		internal static readonly HashSet<(object, string)> leftEmpty = new HashSet<(object, string)>();

		static IEnumerable<FieldInfo> Serialized(Type type)
		{
			for (var t = type; t != null && t != typeof(object) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !f.IsLiteral)
						yield return f;
		}

		static bool IsDataClass(Type t) => t.IsClass && !t.IsAbstract && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t)
			&& t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null
			&& !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));

		static void FillFields(object target, Component owner, int depth, int nesting)
		{
			if (nesting > 7) return;
			foreach (var f in Serialized(target.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (leftEmpty.Contains((target, f.Name))) continue;
				if (v == null || (v is Object o && !Object.Alive(o) && typeof(Object).IsAssignableFrom(t)))
				{
					v = Make(t, f.Name, owner, depth);
					if (v != null) f.SetValue(target, v);
				}
				if (v is IList list && (t.IsArray || t.IsGenericType))
				{
					foreach (var e in list) if (e != null && IsDataClass(e.GetType())) FillFields(e, owner, depth, nesting + 1);
				}
				else if (v != null && IsDataClass(t)) FillFields(v, owner, depth, nesting + 1);
			}
		}

		static object Make(Type t, string name, Component owner, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return t.GetArrayRank() == 1 ? Array.CreateInstance(t.GetElementType(), 0) : null;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (IsDataClass(t)) return Activator.CreateInstance(t);
			if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract || typeof(ScriptableObject).IsAssignableFrom(t)) return null;
			if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
			// Unity's loader leaves an unset reference to a GameObject or component null. Here a
			// child GameObject of the owner is made instead, and any component on it is filled one
			// level further.
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				// A placeholder component's own component fields stay null, so placeholders do not breed.
				if (depth > 0 && !typeof(Transform).IsAssignableFrom(t)) return null;
				var go = new GameObject(name);
				go.transform.SetParent(owner.transform, false);
				if (t == typeof(GameObject)) return go;
				var c = go.AddComponent(t);
				if (!(c is Transform)) Fill(c, depth + 1);
				return c;
			}
			// Other unset asset references, which Unity leaves null, get a placeholder from
			// Resources here.
			return Resources.Placeholder(t, name);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		readonly int handle;
		internal Scene(int handle) { this.handle = handle; }
		internal int Handle => handle;
		public string name => SceneManager.Data(handle)?.name;
		public bool IsValid() => SceneManager.Data(handle) != null;
		public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
		public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
		public override bool Equals(object o) => o is Scene s && s.handle == handle;
		public override int GetHashCode() => handle;
	}

	public static class SceneManager
	{
		internal class SceneData { public int handle; public string name; }
		internal const int PrefabHandle = -1, DontDestroyScene = -2;
		internal static readonly Dictionary<string, Action> registry = new Dictionary<string, Action>();
		static readonly List<SceneData> scenes = new List<SceneData>();
		static readonly List<(AsyncOperation op, string name, LoadSceneMode mode, int unload)> pending = new List<(AsyncOperation, string, LoadSceneMode, int)>();
		static int nextHandle = 1;
		internal static int activeHandle;
		internal static int? buildTarget;

		public static event UnityAction<Scene, Scene> activeSceneChanged;

		internal static SceneData Data(int handle) => scenes.FirstOrDefault(s => s.handle == handle);
		internal static bool IsLoaded(int handle) => Data(handle) != null;

		internal static void Reset()
		{
			scenes.Clear(); pending.Clear(); activeSceneChanged = null; buildTarget = null;
			scenes.Add(new SceneData { handle = DontDestroyScene, name = "DontDestroyOnLoad" });
			activeHandle = nextHandle++;
			scenes.Add(new SceneData { handle = activeHandle, name = "" });
		}
		static SceneManager() => Reset();

		public static Scene GetActiveScene() => new Scene(activeHandle);
		public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.handle > 0 && s.name == name)?.handle ?? 0);
		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.IsValid() || scene.Handle <= 0) return false;
			if (scene.Handle != activeHandle)
			{
				var old = GetActiveScene();
				activeHandle = scene.Handle;
				Changed(old, scene);
			}
			return true;
		}
		static void Changed(Scene old, Scene now)
		{
			try { activeSceneChanged?.Invoke(old, now); } catch (Exception e) { World.Report(e); }
		}

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (Known(sceneName)) pending.Add((new AsyncOperation(), sceneName, mode, 0));
		}
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (!Known(sceneName)) return null;
			var op = new AsyncOperation();
			pending.Add((op, sceneName, mode, 0));
			return op;
		}
		public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			if (!scene.IsValid() || scene.Handle <= 0 || scenes.Count(s => s.handle > 0) < 2) return null;
			var op = new AsyncOperation();
			pending.Add((op, null, LoadSceneMode.Additive, scene.Handle));
			return op;
		}

		static bool Known(string name)
		{
			if (registry.ContainsKey(name)) return true;
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return false;
		}

		internal static void EndOfFrame()
		{
			foreach (var p in pending.ToList())
			{
				if (p.unload != 0) { pending.Remove(p); Unload(p.unload); p.op.Finish(); continue; }
				if (!p.op.allowSceneActivation) { p.op.progress = 0.9f; continue; }
				pending.Remove(p);
				Load(p.name, p.mode);
				p.op.Finish();
			}
		}

		static void Unload(int handle)
		{
			if (!IsLoaded(handle)) return;
			foreach (var root in World.AllObjects().Where(g => g.transform.parent == null && g.sceneHandle == handle).ToList()) World.DestroyNow(root);
			scenes.RemoveAll(s => s.handle == handle);
			if (activeHandle == handle)
			{
				var old = new Scene(handle);
				activeHandle = scenes.FirstOrDefault(s => s.handle > 0)?.handle ?? 0;
				Changed(old, GetActiveScene());
			}
		}

		internal static void Load(string name, LoadSceneMode mode)
		{
			if (!Known(name)) return;
			var old = GetActiveScene();
			if (mode == LoadSceneMode.Single)
			{
				foreach (var root in World.AllObjects().Where(g => g.transform.parent == null && g.sceneHandle != DontDestroyScene).ToList()) World.DestroyNow(root);
				scenes.RemoveAll(s => s.handle > 0);
			}
			var scene = new SceneData { handle = nextHandle++, name = name };
			scenes.Add(scene);
			if (mode == LoadSceneMode.Single) activeHandle = scene.handle;
			var saved = buildTarget;
			buildTarget = scene.handle;
			int mark = World.BeginHold();
			try { registry[name](); } catch (Exception e) { World.Report(e); }
			int built = World.held.Count;
			for (int i = mark; i < built; i++) if (Object.Alive(World.held[i])) Filler.Fill(World.held[i], 0);
			foreach (var c in World.EndHold(mark)) World.Wake(c);
			buildTarget = saved;
			if (mode == LoadSceneMode.Single) Changed(old, GetActiveScene());
		}
	}
}
