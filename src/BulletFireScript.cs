/*
 * Keeps a fixed pool of bullet copies, built inactive in Start. Every fireTime seconds, with the
 * first shot one interval after Start, Fire reactivates the first idle bullet at this object's
 * position and rotation. If every pooled bullet is still active, that shot is skipped.
 */
using System.Collections.Generic;
using UnityEngine;

/*Variables are:
 * number of firetime (per second)
 * pooledAmount per second are instancited.
 * bullet is pointer to the bullet
 *
*/
public class BulletFireScript : MonoBehaviour {

    AudioSource myAudio;

    public GameObject bullet;
    List<GameObject> bullets;
    public float fireTime = 1.8f;
    
    public int pooledAmount = 1;


    void Start () {

        myAudio = GetComponent<AudioSource>();

        bullets = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject objB = Instantiate(bullet);
            objB.SetActive(false);
            bullets.Add(objB);
        }
        InvokeRepeating("Fire", fireTime, fireTime);
    }

    void Fire()
    {
        for (int i = 0; i < bullets.Count; i++)
        {
            // A bullet counts as free only while it is inactive in the hierarchy. The break means
            // each call fires at most one.
            if (!bullets[i].activeInHierarchy)
            {
                bullets[i].transform.position = transform.position;
                bullets[i].transform.rotation = transform.rotation;
                bullets[i].SetActive(true);
                if (myAudio)
                {
                    myAudio.Play();
                }
                break;
            }
        }
    }
}
