/*
 * Pools copies of one prefab: Awake publishes this instance through Current, Start makes
 * pooledAmount inactive copies, and GetPooledObject hands out the first inactive one. If none is
 * inactive, it returns a fresh copy when willGrow is set, else null. An object counts as free only
 * while inactive, so callers must activate what they get, or the next call returns the same
 * object.
 */
using UnityEngine; 


using System.Collections.Generic;

 

public sealed class NewObjectPoolerScript : MonoBehaviour
{
    static NewObjectPoolerScript current = null;

    public static NewObjectPoolerScript Current
    {
        get
        {
            if (current == null)
            {
                current = new NewObjectPoolerScript();
            }
            return current;
        }
        set 
        {
            current = value;
        }
    }

    public GameObject objInstantiate;

    public List<GameObject> pooledObjects;

    public int pooledAmount = 20;

    public bool willGrow = true;

 

    void Awake()
    {
        current = this;
    }

 

 

    void Start()

    {

        pooledObjects = new List<GameObject>();

        // Each copy is named after the prefab with pooledAmount appended; the prefab keeps its name.
        for (int i = 0; i < pooledAmount; i++)

        {
            GameObject obj = Instantiate(objInstantiate);

            obj.name = objInstantiate.name + pooledAmount;

            obj.SetActive(false);

            pooledObjects.Add(obj);

        }

    }

 

    public GameObject GetPooledObject()

    {

        for (int i = 0; i < pooledObjects.Count; i++)

        {

            if (!pooledObjects[i].activeInHierarchy)

            {

                return pooledObjects[i];

            }

        }

        if (willGrow)

        {

            // Grown copies are added as Instantiate leaves them, neither deactivated nor renamed.
            GameObject obj = Instantiate(objInstantiate);

            pooledObjects.Add(obj);

            return obj;

        }

 

        return null;

    }

}
