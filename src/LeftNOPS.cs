/*
 * Keeps a pool of objInstantiate copies, and Current exposes the most recently awakened pool.
 * Start fills pooledObjects with pooledAmount inactive copies. GetPooledObject returns the first
 * inactive copy. If none is free, it instantiates and adds a new one when willGrow is true, and
 * otherwise returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeftNOPS : MonoBehaviour
{
    private static LeftNOPS current = null;
    public static LeftNOPS Current { get
        {
            if (current == null)
            {
                current = new LeftNOPS();
            }
            return current;
        }
        set => current = value; }

    public GameObject objInstantiate;
    public List<GameObject> pooledObjects;
    public int pooledAmount = 20;
    public bool willGrow = true;

    private void Awake()
    {
        // Awake runs before the Start methods of objects in the same scene, so their Start calls
        // to Current get this instance.
        current = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            // Names the copy after the prefab with pooledAmount appended; the prefab keeps its name.
            GameObject obj = Instantiate(objInstantiate);
            obj.name = objInstantiate.name + pooledAmount;
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        // An object counts as free only while it is inactive. The caller must activate it, or the
        // same object is returned again.
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        if (willGrow)
        {

            // Grown objects skip the deactivation and renaming that Start applies.
            GameObject obj = Instantiate(objInstantiate);
            pooledObjects.Add(obj);
            return obj;
        }

        return null;
    }
}
