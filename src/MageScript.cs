/*
 * An enemy that shoots at the player and takes damage. Each physics step casts a 17-unit ray along
 * its local left; if it hits the player layer, Fire reactivates the first idle bullet from the
 * pool built in Start. Each bullet hit costs 35 health and adds 50 score. Once health reaches
 * zero, or on any InteractiveBullets hit, EnemyDead drops a random pickup, deactivates the enemy
 * after 2 seconds and destroys it after 3.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MageScript : MonoBehaviour
{
    [Header("Fire")]
    private Vector3 pointOfFire;
    public GameObject bullet;
    private List<GameObject> bullets;
    public float fireTime = 0.05f;

    public int pooledAmount = 1;
    [Header("Raycasthit")]
    private RaycastHit hit;
    //Chi posso colpire
    private LayerMask layerPlayer;
    private Vector3 posizioneRay;
    [Header("Life")]
    public float starthealth;
    private float health;
    public Image healthBar;
    [Header("HealtBar")]
    public GameObject myCanvas;

    [Header("ObjtsToInstantiate")]
    public GameObject[] objToInst;

    // Use this for initialization
    void Start()
    {
        //Life
        starthealth = 100;
        health = starthealth;

        // This mask has only bit 9 set, so the raycast ignores every other layer.
        layerPlayer = 1 << 9;

        pointOfFire = new Vector3(-2, 1, 0);
        bullets = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject objB = Instantiate(bullet);
            objB.SetActive(false);
            bullets.Add(objB);
        }
    }

    void FixedUpdate()
    {
        Debug.DrawRay(transform.position + posizioneRay, -transform.right * 17, Color.yellow);
        // The ray is tested on every physics step, but the pool limits the shots: with
        // pooledAmount 1, a new bullet goes out only after the last one is deactivated.
        if (Physics.Raycast(transform.position + posizioneRay, -transform.right, out hit, 17, layerPlayer))
        {
            Fire();
        }
    }

    private void Fire()
    {
        for (int i = 0; i < bullets.Count; i++)
        {
            if (!bullets[i].activeInHierarchy)
            {
                bullets[i].transform.position = transform.position + pointOfFire;
                bullets[i].transform.rotation = Quaternion.identity;
                bullets[i].SetActive(true);
                break;
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Bullets"))
        {
            if (!myCanvas.activeInHierarchy)
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }
            // Starting from 100 health, the hits go 100, 65, 30, -5, so the third hit calls
            // EnemyDead.
            if (health > 0)
            {
                health -= 35;
            }
            
            GameManager.Score += 50;

            healthBar.fillAmount = health / starthealth;
            if (health <= 0)
            {
                EnemyDead();
            }
        }

        // An InteractiveBullets hit kills at once, whatever health remains.
        if (collision.gameObject.layer == LayerMask.NameToLayer("InteractiveBullets"))
        {
            EnemyDead();
        }
    }

    //Fa partire Dead() con 2 secondi e distruggi l'obj
    public void EnemyDead()
    {
        health -= 35;
        GameManager.Score += 150;
        healthBar.fillAmount = health / starthealth;
        // Disable the collider
        GetComponent<Collider>().enabled = false;
        Instantiate(objToInst[Random.Range(0, objToInst.Length)], transform.position + Vector3.up, Quaternion.identity);
        Invoke("DisableEnemy", 2f);
        Invoke("DeadToTime", 3);
    }

    void DisableEnemy()
    {
        gameObject.SetActive(false);
    }

    void DeadToTime()
    {
        Destroy(gameObject);
    }
}
