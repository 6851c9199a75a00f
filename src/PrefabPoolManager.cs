using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out released instances of a prefab again instead of making new ones.
/// </summary>
public class PrefabPoolManager : SingletonMonoBehaviour<PrefabPoolManager>
{
	private Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();
	private Dictionary<GameObject, string> path_list = new Dictionary<GameObject, string>();

	void Awake()
	{
		if (this != Instance)
		{
			Destroy(this);
			return;
		}

		DontDestroyOnLoad(this.gameObject);
	}

	//取得
	public GameObject GetPrefab(string path, Vector3 position, Quaternion rotation)
	{
		GameObject ins = null;

		if (pool.ContainsKey(path))
		{
			// An instance destroyed with its scene is dropped.
			pool[path].RemoveAll(obj => obj == null);

			if (pool[path].Count > 0)
			{
				ins = pool[path][0];
				pool[path].RemoveAt(0);
			}
		}

		if (ins == null)
		{
			ins = Instantiate(Resources.Load<GameObject>(path));
			path_list[ins] = path;
		}

		ins.transform.position = position;
		ins.transform.localRotation = rotation;
		ins.SetActive(true);

		return ins;
	}

	//解放
	public void ReleasePrefab(GameObject ins)
	{
		ins.SetActive(false);

		string path = path_list[ins];
		if (!pool.ContainsKey(path)) { pool[path] = new List<GameObject>(); }
		pool[path].Add(ins);
	}
}
