// Not Unity API: StandIn is the host's handle on the engine stand-in (frame loop, scenes, input, reset);
// World keeps the live objects and sends the engine's messages, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class StandIn
	{
		/// <summary>
		/// Every frame advances time by this fixed step, whereas Unity's frame time varies from
		/// frame to frame.
		/// </summary>
		public static float FrameStep = 0.02f;
		public static string DataPath = FindDataPath();
		public static string ResourcesRoot;
		public static string PrefsFolder = Path.Combine(Path.GetTempPath(), "standin-prefs");
		public static string PersistentDataPath;
		public static List<Exception> Exceptions = new List<Exception>();
		public static Action<string> Log = Console.WriteLine;

		static string FindDataPath()
		{
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (File.Exists(Path.Combine(d.FullName, "src", "Assembly-CSharp.csproj"))) return Path.Combine(d.FullName, "src");
			return Directory.GetCurrentDirectory();
		}

		public static void Reset()
		{
			foreach (var g in World.objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			World.objects.Clear(); World.coroutines.Clear(); World.invokes.Clear(); World.doomed.Clear(); World.held.Clear(); World.animators.Clear();
			World.holdDepth = 0; World.frame = 0;
			SceneManager.Reset();
			Resources.cache.Clear();
			Physics.overlaps.Clear();
			Time.Reset();
			Input.Clear();
			// The random generator is seeded with 1 on every reset, so runs repeat. Unity seeds it
			// differently on each start.
			Random.InitState(1);
			PlayerPrefs.Drop();
			Exceptions.Clear();
		}

		public static void RegisterScene(string name, Action build) => SceneManager.registry[name] = build;
		public static void LoadSceneNow(string name) => SceneManager.Load(name, LoadSceneMode.Single);
		public static void LeaveEmpty(Component c, string field) => Filler.leftEmpty.Add((c, field));
		public static IEnumerable<GameObject> AllObjects => World.AllObjects();

		public static void Frame() => World.Frame();
		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Ceiling(seconds / FrameStep - 1e-4); i < n; i++) World.Frame();
		}

		// Began at from, `frames` frames Moved toward to (Stationary when it does not move), Ended at to.
		public static void Touch(Vector2 from, Vector2 to, int frames)
		{
			Vector2 last = from;
			Input.SetTouch(TouchPhase.Began, from);
			World.Frame();
			for (int i = 1; i <= frames; i++)
			{
				Vector2 p = from + (to - from) * ((float)i / frames);
				Input.SetTouch(p == last ? TouchPhase.Stationary : TouchPhase.Moved, p);
				last = p;
				World.Frame();
			}
			Input.SetTouch(TouchPhase.Ended, to);
			World.Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.keysDown.Add(key);
			World.Frame();
		}

		public static void Focus(bool focus)
		{
			foreach (var mb in World.Behaviours().Where(b => b.gameObject.activeInHierarchy)) World.Send(mb, "OnApplicationFocus", focus, true);
		}

		public static void Quit()
		{
			foreach (var mb in World.Behaviours()) World.Send(mb, "OnApplicationQuit", null, false);
		}
	}

	internal static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		internal static readonly List<Component> held = new List<Component>();
		internal static readonly HashSet<Animator> animators = new HashSet<Animator>();
		internal static int holdDepth, frame;
		internal static int TargetScene => SceneManager.buildTarget ?? SceneManager.activeHandle;

		internal class Invocation { public MonoBehaviour owner; public string name; public float due, rate; public int frame; }

		internal static bool InWorld(GameObject g) => Object.Alive(g) && SceneManager.IsLoaded(g.transform.root.gameObject.sceneHandle);

		internal static List<GameObject> AllObjects()
		{
			var all = new List<GameObject>();
			foreach (var g in objects) if (g.transform.parent == null && InWorld(g)) AddTree(g, all);
			return all;
		}

		internal static List<GameObject> Subtree(GameObject g)
		{
			var all = new List<GameObject>();
			AddTree(g, all);
			return all;
		}

		static void AddTree(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (var c in g.transform.children) AddTree(c.gameObject, all);
		}

		internal static List<MonoBehaviour> Behaviours() =>
			AllObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();

		// ---- holding messages back while a scene, prefab or copy is built
		internal static int BeginHold() { holdDepth++; return held.Count; }
		internal static List<Component> EndHold(int mark)
		{
			holdDepth--;
			if (holdDepth > 0) return new List<Component>();
			var list = held.GetRange(mark, held.Count - mark);
			held.RemoveRange(mark, held.Count - mark);
			return list;
		}

		internal static void Added(Component c)
		{
			if (holdDepth > 0) held.Add(c);
			else Wake(c);
		}

		internal static void Wake(Component c)
		{
			if (c is IActivation a && Object.Alive(c) && InWorld(c.gameObject) && c.gameObject.activeInHierarchy) a.Activated(true);
			if (!(c is MonoBehaviour mb) || !Object.Alive(mb) || mb.awoken || !InWorld(mb.gameObject) || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Send(mb, "Awake", null, false);
			Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			if (mb.live || !mb.enabled || !Object.Alive(mb) || !mb.gameObject.activeInHierarchy) return;
			mb.live = true;
			Send(mb, "OnEnable", null, false);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.live) return;
			mb.live = false;
			Send(mb, "OnDisable", null, false);
		}

		internal static void ActivationChanged(GameObject go)
		{
			if (holdDepth > 0 || !InWorld(go)) return;
			bool on = go.activeInHierarchy;
			foreach (var g in Subtree(go).ToList())
			{
				if (g.activeInHierarchy == on) foreach (var a in g.components.OfType<IActivation>().ToList()) a.Activated(on);
				foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (on) { if (!mb.awoken) Wake(mb); else Enable(mb); }
					else if (!g.activeInHierarchy) { StopCoroutines(mb, c => true); Disable(mb); }
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (holdDepth > 0 || !(b is MonoBehaviour mb) || !mb.awoken || !InWorld(mb.gameObject)) return;
			if (mb.enabled) Enable(mb); else Disable(mb);
		}

		// ---- messages
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			if (methods.TryGetValue((type, name, withArg), out var found)) return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && !m.IsGenericMethod).ToList();
				found = all.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? (withArg ? all.FirstOrDefault(m => m.GetParameters().Length == 0) : null);
			}
			return methods[(type, name, withArg)] = found;
		}

		internal static object Call(MonoBehaviour mb, MethodInfo m, object arg)
		{
			try
			{
				var args = m.GetParameters().Length == 1 ? new[] { arg } : null;
				return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e) { Report(e); return null; }
		}

		internal static bool Send(MonoBehaviour mb, string name, object arg, bool withArg)
		{
			var m = FindMethod(mb.GetType(), name, withArg);
			if (m == null) return false;
			if (Call(mb, m, arg) is IEnumerator routine && Object.Alive(mb)) StartCoroutine(mb, routine, null);
			return true;
		}

		internal static void Report(Exception e)
		{
			StandIn.Exceptions.Add(e);
			Debug.LogException(e);
		}

		// ---- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, routine = routine, methodName = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (c.done) return;
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				if (c.parent != null && !c.parent.done) Step(c.parent);
				return;
			}
			object y = c.routine.Current;
			c.yieldFrame = frame;
			c.waitingFor = y;
			if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
			else if (y is IEnumerator e) y = c.waitingFor = StartCoroutine(c.owner, e, null);
			if (y is Coroutine k) { if (k.done) c.waitingFor = null; else k.parent = c; }
		}

		static bool Ready(Coroutine c)
		{
			switch (c.waitingFor)
			{
				case WaitForSeconds _: return Time.time >= c.until;
				case WaitForEndOfFrame _: return false;
				case Coroutine k: return k.done;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (var c in coroutines.Where(c => c.owner == (object)mb && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
		}

		// ---- invoke
		internal static void Schedule(MonoBehaviour mb, string name, float time, float rate)
		{
			if (FindMethod(mb.GetType(), name, false) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
			invokes.Add(new Invocation { owner = mb, name = name, due = Time.time + time, rate = rate, frame = frame });
		}

		// ---- destroy
		internal static void QueueDestroy(Object obj, float at) => doomed.Add((obj, at));

		internal static void DestroyNow(Object obj)
		{
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			if (obj is GameObject go)
			{
				var all = Subtree(go).ToList();
				if (InWorld(go))
				{
					foreach (var mb in all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) Disable(mb);
					foreach (var mb in all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) if (mb.awoken && Object.Alive(mb)) Send(mb, "OnDestroy", null, false);
				}
				foreach (var g in all) { foreach (var c in g.components) Forget(c); g.destroyed = true; RemoveRef(objects, g); }
				if (go.transform.parent != null) RemoveRef(go.transform.parent.children, go.transform);
			}
			else if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb && InWorld(mb.gameObject)) { Disable(mb); if (mb.awoken) Send(mb, "OnDestroy", null, false); }
				Forget(comp);
				RemoveRef(comp.gameObject.components, comp);
			}
			else obj.destroyed = true;
		}

		// Lists of objects are searched by reference: two destroyed objects compare equal, as in the engine.
		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0) list.RemoveAt(i);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb) { StopCoroutines(mb, k => true); invokes.RemoveAll(i => i.owner == (object)mb); }
		}

		// ---- the frame
		internal static void Frame()
		{
			frame++;
			Time.Advance(StandIn.FrameStep);
			var live = Behaviours();
			foreach (var mb in live) if (!mb.started && mb.isActiveAndEnabled && Object.Alive(mb)) { mb.started = true; Send(mb, "Start", null, false); }
			foreach (var mb in live) if (mb.started && mb.isActiveAndEnabled && Object.Alive(mb)) Send(mb, "Update", null, false);
			foreach (var c in coroutines.ToList())
			{
				if (c.done) continue;
				if (!Object.Alive(c.owner) || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (c.yieldFrame < frame && Ready(c)) Step(c);
			}
			foreach (var i in invokes.ToList())
			{
				if (!invokes.Contains(i) || Time.time < i.due || i.frame == frame) continue;
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				if (Object.Alive(i.owner)) Call(i.owner, FindMethod(i.owner.GetType(), i.name, false), null);
			}
			foreach (var a in animators.ToList()) if (a.Ended()) animators.Remove(a);
			foreach (var mb in live) if (mb.started && mb.isActiveAndEnabled && Object.Alive(mb)) Send(mb, "LateUpdate", null, false);
			// Physics steps once per frame here, after LateUpdate. In Unity the physics step runs
			// before Update and can run zero or several times in one frame.
			Physics.Step();
			foreach (var c in coroutines.Where(c => c.waitingFor is WaitForEndOfFrame).ToList()) if (!c.done) Step(c);
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToList()) { doomed.Remove(d); if (Object.Alive(d.obj)) DestroyNow(d.obj); }
			SceneManager.EndOfFrame();
			Input.Clear();
		}
	}
}
