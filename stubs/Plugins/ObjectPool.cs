// Stand-in for the object pool plugin's extensions: CreatePool makes inactive copies of a prefab
// ahead of time; Spawn takes one of them (or, with none left or no pool, a new copy), places it and
// activates it.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
	static Dictionary<Component, List<Component>> pools = new Dictionary<Component, List<Component>>();

	public static void CreatePool<T>(this T prefab, int initialPoolSize) where T : Component
	{
		if (pools.ContainsKey(prefab))
			return;
		List<Component> pool = new List<Component>();
		for (int i = 0; i < initialPoolSize; i++) {
			T copy = (T)Object.Instantiate(prefab);
			copy.gameObject.SetActive(false);
			pool.Add(copy);
		}
		pools[prefab] = pool;
	}

	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
	{
		T obj = null;
		List<Component> pool;
		if (pools.TryGetValue(prefab, out pool)) {
			pool.RemoveAll(c => c == null);		// copies lost with their scene
			if (pool.Count > 0) {
				obj = (T)pool[0];
				pool.RemoveAt(0);
			}
		}
		if (obj == null)
			obj = (T)Object.Instantiate(prefab);
		obj.transform.parent = null;
		obj.transform.position = position;
		obj.gameObject.SetActive(true);
		return obj;
	}
}
