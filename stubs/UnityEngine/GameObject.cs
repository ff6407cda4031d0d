// Stands in for UnityEngine.GameObject: name, tag, layer, activity (with Awake/OnEnable/OnDisable), components, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal int sceneHandle;
		bool _active = true;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform => (Transform)components[0];

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			sceneHandle = World.TargetScene;
			var t = new Transform();
			t.gameObject = this;
			this.components.Add(t);
			World.objects.Add(this);
			foreach (var c in components) AddComponent(c);
		}

		public GameObject gameObject => this;
		internal void SetScene(int handle) => sceneHandle = handle;
		public bool activeSelf => _active;
		internal void SetActiveQuietly(bool value) => _active = value;
		public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Any string is compared, including a tag that was never defined, while Unity reports an
		/// undefined tag as an error.
		/// </summary>
		public bool CompareTag(string tag) => this.tag == tag;

		public void SetActive(bool value)
		{
			if (value == _active) return;
			bool was = activeInHierarchy;
			_active = value;
			if (was != activeInHierarchy) World.ActivationChanged(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (destroyed) return null;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			if (type == typeof(RectTransform) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || type == typeof(Canvas))
				if (!(transform is RectTransform)) ((Transform)components[0]).ReplaceWith(new RectTransform());
			if (type == typeof(RectTransform) || type == typeof(Transform)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			World.Added(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && Alive(c));
		public T GetComponentInChildren<T>() =>
			World.Subtree(this).Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c && c != null) return c;
			return default;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value)
		{
			bool any = false;
			foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
				if (Alive(mb)) any |= World.Send(mb, methodName, value, true);
			if (!any)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string first = name.TrimStart('/').Split('/')[0], rest = name.TrimStart('/').Substring(first.Length).TrimStart('/');
				foreach (var root in World.AllObjects().Where(g => g.transform.parent == null && g.name == first && g.activeInHierarchy))
				{
					var t = rest.Length == 0 ? root.transform : root.transform.Find(rest);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return World.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that is not defined simply finds nothing here, while Unity throws for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => World.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}
}
