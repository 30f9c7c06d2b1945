/*
 * Pools alien objects through a static current instance set in Awake. Start pre-creates
 * pooledAmount inactive instances, each drawn at random from three prefabs. GetPooledObject hands
 * out the first inactive instance, and adds a new one when the pool is exhausted and willGrow is
 * set. Every instance receives an increasing sorting order, so those created later draw above
 * earlier ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewObjectPoolerScript : MonoBehaviour
{
    public static NewObjectPoolerScript current;
    public int pooledAmount = 5;
    public bool willGrow = true;
    public int alienYellowCount;

    public GameObject pooledObject, pooledObject2, pooledObject3;

    List<GameObject> pooledObjects;

    private void Awake()
    {
        current = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The list is created here, so GetPooledObject must not be called until Start has run.
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            int prefabIndex = 0;
            // Random.Range with ints excludes 3, so each of the three prefabs has an equal chance
            // per slot.
            prefabIndex = Random.Range(0, 3);

            switch (prefabIndex)
            {
                case 0:
                    GameObject obj = Instantiate(pooledObject);
                    alienYellowCount++;
                    // The counter increases for every instance of any prefab, so with the default
                    // 5, orders 1 through 5 are used.
                    obj.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = alienYellowCount;
                    obj.SetActive(false);
                    pooledObjects.Add(obj);
                    break;
                case 1:
                    GameObject obj1 = Instantiate(pooledObject2);
                    alienYellowCount++;
                    obj1.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = alienYellowCount;
                    obj1.SetActive(false);
                    pooledObjects.Add(obj1);
                    break;
                case 2:
                    GameObject obj2 = Instantiate(pooledObject3);
                    alienYellowCount++;
                    obj2.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = alienYellowCount;
                    obj2.SetActive(false);
                    pooledObjects.Add(obj2);
                    break;
            }
        }
    }

    /// <summary>
    /// The returned object is still inactive, and the caller must activate it. Until then, the same
    /// object is returned again.
    /// </summary>
    public GameObject GetPooledObject()
    { 
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        if(willGrow)
        {
            // Growth always uses the first prefab, never the second or third.
            GameObject obj = Instantiate(pooledObject);
            alienYellowCount++;
            obj.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = alienYellowCount;
            obj.SetActive(false);
            pooledObjects.Add(obj);
            return obj;
        }

        // Reached only when every pooled object is active and willGrow is false.
        return null;
    }
}
