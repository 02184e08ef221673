// Stands in for PoolManager's PoolManager and SpawnPool: named pools reusing instances of Resources "<pool>/<prefab>".
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
    readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

    // A pool lives on its group object in the scene; once that is destroyed the pool starts over.
    public SpawnPool this[string poolName]
    {
        get
        {
            SpawnPool pool;
            // An unknown name gets a new pool on lookup here; PoolManager's own dictionary throws
            // KeyNotFoundException for a pool it lacks.
            if (!pools.TryGetValue(poolName, out pool) || pool == null)
            {
                pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
                pool.poolName = poolName;
                pools[poolName] = pool;
            }
            return pool;
        }
    }
}

public class SpawnPool : MonoBehaviour
{
    public string poolName;
    readonly Dictionary<Transform, string> prefabOf = new Dictionary<Transform, string>();
    readonly List<Transform> despawned = new List<Transform>();

    public Transform Spawn(string prefabName)
    {
        return Spawn(prefabName, Vector3.zero, Quaternion.identity);
    }

    public Transform Spawn(string prefabName, Vector3 pos)
    {
        return Spawn(prefabName, pos, Quaternion.identity);
    }

    public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
    {
        despawned.RemoveAll(t => t == null);
        Transform inst = despawned.Find(t => prefabOf[t] == prefabName);
        if (inst != null)
        {
            despawned.Remove(inst);
        }
        else
        {
            GameObject prefab = Resources.Load(poolName + "/" + prefabName) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab " + prefabName);
                return null;
            }
            inst = (Instantiate(prefab, pos, rot) as GameObject).transform;
            prefabOf[inst] = prefabName;
        }
        inst.parent = transform;
        inst.position = pos;
        inst.rotation = rot;
        inst.gameObject.SetActive(true);
        return inst;
    }

    public void Despawn(Transform inst)
    {
        if (inst == null || !prefabOf.ContainsKey(inst) || despawned.Contains(inst))
        {
            Debug.LogError("SpawnPool " + poolName + ": " + (inst ? inst.name : "null") + " is not spawned here");
            return;
        }
        inst.parent = transform;
        inst.gameObject.SetActive(false);
        despawned.Add(inst);
    }
}
