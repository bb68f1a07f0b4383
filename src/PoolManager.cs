/*
 * Builds pools of inactive prefab copies, one instance per frame, and hands them out by tag. Start
 * fills a queue per configured Pool and registers it only after that whole queue is built;
 * spawnFromPool then reuses those objects in turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolManager : MonoSingleton<PoolManager>
{
    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }

    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    IEnumerator Start()
    {
        poolDictionary = new Dictionary<string, Queue<GameObject>>();
        
        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectQueue = new Queue<GameObject>();

            for (int i = 0; i < pool.size; i++)
            {
                yield return null;
                
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                objectQueue.Enqueue(obj);
            }
            // Dictionary.Add throws if two pools share a tag.
            poolDictionary.Add(pool.tag, objectQueue);
        }
    }

    //在poolDictionary字典中找到对应tag名称的值:队列，然后出列一个gameObject,再入列
    public GameObject spawnFromPool(string tag, Vector3 position, Quaternion rotation)
    {
        if (!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("Pool with tag " + tag + " doesn't exist! ");
            return null;
        }
        // The object goes straight back to the end of the queue, so spawns cycle round-robin: with
        // size 3 the fourth call returns the first object again, even if it is still active.
        GameObject objectToSpawn = poolDictionary[tag].Dequeue();
        objectToSpawn.SetActive(true);
        objectToSpawn.transform.position = position;
        objectToSpawn.transform.rotation = rotation;

        poolDictionary[tag].Enqueue(objectToSpawn);
        return objectToSpawn;
    }
}
