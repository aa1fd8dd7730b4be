// Stand-in for PoolManager's SpawnPoolsDict and SpawnPool: named pools that reuse despawned instances of a prefab.
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoolsDict
{
	Dictionary<string, SpawnPool> mPools = new Dictionary<string, SpawnPool>();

	// A pool made again under the same name (e.g. after a scene change) replaces the old one.
	public SpawnPool Create(string poolName)
	{
		GameObject owner = new GameObject(poolName + "Pool");
		SpawnPool pool = owner.AddComponent<SpawnPool>();
		pool.poolName = poolName;
		mPools[poolName] = pool;
		return pool;
	}
}

public class SpawnPool : MonoBehaviour
{
	public string poolName = "";

	class Item
	{
		public Transform instance, prefab;
		public bool despawned;
	}

	List<Item> mItems = new List<Item>();

	public Transform Spawn(Transform prefab)
	{
		mItems.RemoveAll(delegate(Item it) { return it.instance == null; });

		foreach (Item it in mItems)
		{
			if (!it.despawned || !ReferenceEquals(it.prefab, prefab)) continue;
			it.despawned = false;
			it.instance.parent = transform;
			it.instance.gameObject.SetActive(true);
			return it.instance;
		}

		GameObject go = (GameObject)Object.Instantiate(prefab.gameObject);
		Item item = new Item();
		item.instance = go.transform;
		item.prefab = prefab;
		mItems.Add(item);
		go.name = prefab.name + mItems.FindAll(delegate(Item it) { return ReferenceEquals(it.prefab, prefab); }).Count.ToString("000");
		item.instance.parent = transform;
		return item.instance;
	}

	public void Despawn(Transform instance)
	{
		foreach (Item it in mItems)
		{
			if (!ReferenceEquals(it.instance, instance)) continue;
			it.despawned = true;
			instance.gameObject.SetActive(false);
			return;
		}
	}
}
