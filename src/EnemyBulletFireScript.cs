/*
 * Creates pooledAmount inactive copies of bullet at Start, then fires once right away by
 * activating the first inactive copy one unit above this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyBulletFireScript : MonoBehaviour
{
    Vector3 pointOfFire;
    public GameObject bullet;
    public float fireTime = 0.05f;
    public int pooledAmount = 1;
    List<GameObject> bullets;

    void Start()
    {
      
        pointOfFire = Vector3.up;
        bullets = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject gObj = Instantiate(bullet);
            gObj.SetActive(false);
            bullets.Add(gObj);
        }

        Fire();

    }

    

    void Fire()
    {
        for (int i = 0; i < bullets.Count; i++)
        {
            // If every copy is already active, nothing is fired.
            if (!bullets[i].activeInHierarchy)
            {
                bullets[i].transform.position = transform.position + pointOfFire;
                bullets[i].SetActive(true);
                break;
            }
        }
    }
}
