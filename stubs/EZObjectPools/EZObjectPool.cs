// Stands in for the EZObjectPools plugin: a working pool of copies of a template, placed and activated on request.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
	public class EZObjectPool : MonoBehaviour
	{
		static readonly Dictionary<string, EZObjectPool> sharedPools = new Dictionary<string, EZObjectPool>();

		GameObject template;
		int poolSize;
		bool autoResize;
		readonly List<GameObject> objects = new List<GameObject>();

		// A shared pool of the same name that still exists is handed back instead of a new one.
		public static EZObjectPool CreateObjectPool(GameObject template, string name, int size, bool autoResize, bool instantiateImmediate, bool shared)
		{
			EZObjectPool pool;
			if (shared && sharedPools.TryGetValue(name, out pool) && pool != null)
				return pool;
			pool = new GameObject(name).AddComponent<EZObjectPool>();
			pool.template = template;
			pool.poolSize = size;
			pool.autoResize = autoResize;
			if (instantiateImmediate)
				while (pool.objects.Count < size)
					pool.AddCopy();
			if (shared)
				sharedPools[name] = pool;
			return pool;
		}

		GameObject AddCopy()
		{
			GameObject copy = (GameObject)Instantiate(template);
			copy.SetActive(false);
			copy.transform.SetParent(transform, false);
			objects.Add(copy);
			return copy;
		}

		// Places and activates an inactive copy; a new one is made while under the pool's size, or past it with autoResize.
		public bool TryGetNextObject(Vector3 pos, Vector3 eulerRotation, out GameObject obj)
		{
			objects.RemoveAll(o => o == null);
			obj = objects.Find(o => !o.activeSelf);
			if (obj == null && (autoResize || objects.Count < poolSize))
				obj = AddCopy();
			if (obj == null)
				return false;
			obj.transform.position = pos;
			obj.transform.eulerAngles = eulerRotation;
			obj.SetActive(true);
			return true;
		}

		public bool TryGetNextObject(Vector3 pos, Vector3 eulerRotation)
		{
			GameObject obj;
			return TryGetNextObject(pos, eulerRotation, out obj);
		}

		public void Reset()
		{
			foreach (GameObject o in objects)
				if (o != null)
					o.SetActive(false);
		}
	}
}
