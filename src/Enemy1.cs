/*
 * Runs a patrolling enemy that walks along x between its start position and dest, turning at each
 * end. It speeds up when a ray finds the player more than 4 units away. It keeps a small pool of
 * bullets that Fire launches in the facing direction. Bullet hits lower its health and add score.
 * At zero health it plays its death animation, drops a random object, and two seconds later
 * deactivates and leaves an explosion.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy1 : MonoBehaviour
{
    public GameObject Explosion;

    [Header("AUDIO")]
    private AudioSource myAudio;
    [Header("Target")]
    public GameObject Target;
    public float distanceToPlayer;
  


    [Header("Delay Courotine")]


    [Header("Life")]
    public float starthealth;
    private float health;
    public Image healthBar;
    public  GameObject myCanvas;
     
    [Header("Sword")]
    public static float direzione;

    [Header("Movimento")]
    Rigidbody rb;
    [SerializeField] public float walkSpeed = 5f;
    [SerializeField] Vector3 destinazione;
    [SerializeField] float dest = 46f;
    Vector3 posizioneStart;
    [Header("Raycasthit")]
    RaycastHit hit;
    LayerMask layerPlayer;
    LayerMask layerBullets;
    Vector3 posizioneRay;

    [Space]
    [Header("Fire")]
    Vector3 pointOfFire;
    public GameObject bullet;
    public float fireTime = 0.05f;
    /// <summary>
    /// With the default of 1, only one bullet can be in flight, and Fire does nothing while it is
    /// active.
    /// </summary>
    public int pooledAmount = 1;
    List<GameObject> bullets;

    [Header("SWORD")]
    Rigidbody rbSword;

    [Header("ANIMATOR")]
    Animator anim;

    [Header("ObjtsToInstantiate")]
    public GameObject[] objToInst;
    [SerializeField] bool lancia_dx = true;

    private void Start()
    {
      
        myAudio = GetComponent<AudioSource>();
        starthealth = 100f;
        health = starthealth;

        // Reads the Rigidbody of the bullet object itself, not of the pooled copies.
        rbSword = bullet.GetComponent<Rigidbody>();

        layerPlayer = 1 << 9;
        layerBullets = 1 << 13;

        direzione = 1;

        rb = GetComponent<Rigidbody>();
        // Only x is used, because the patrol turns on x comparisons alone.
        destinazione = new Vector3(dest, 0f, 0f);
        posizioneStart = transform.position;

        posizioneRay = Vector3.up;
        

        anim = GetComponent<Animator>();

        pointOfFire = Vector3.up;
        bullets = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject objBullets = Instantiate(bullet);
            objBullets.SetActive(false);
            bullets.Add(objBullets);
        }
    }

    

    private void FixedUpdate()
    {
        
        Debug.DrawRay(transform.position + posizioneRay, transform.forward * 15f, Color.red);
        Debug.DrawRay(transform.position + posizioneRay, -transform.forward * 17f, Color.yellow);

        if (Physics.Raycast(transform.position + posizioneRay, transform.forward, out hit, 15, layerPlayer)
           || Physics.Raycast(transform.position + posizioneRay, -transform.forward, out hit, 17, layerPlayer))
        
        {
          // distanceToPlayer is refreshed only while a ray hits. Within 4 units of Target the
          // enemy does not move that step.
          if(  (distanceToPlayer = Vector3.Distance(transform.position, Target.transform.position)) > 4.0f)
            rb.MovePosition(transform.position + transform.forward * walkSpeed * 2.3f);
        }
        else
        rb.MovePosition(transform.position + transform.forward * walkSpeed);

        // Below the start x it turns to yaw 90, and at or beyond destinazione.x it turns to yaw
        // -90. lancia_dx records which way Fire should aim.
        if (transform.position.x < posizioneStart.x)
        {
            direzione = 1f;
            lancia_dx = true;
            transform.localEulerAngles = new Vector3(0, 90, 0);
        }

        if (transform.position.x >= destinazione.x)
        {
             direzione = -1;
            lancia_dx = false;
            transform.localEulerAngles = new Vector3(0, -90, 0);
        }

        // These rotations go to the object referenced by bullet. The pooled copies get their
        // rotation in Fire.
        if(direzione == 1)
        {
            bullet.transform.localEulerAngles = new Vector3(0, 180, 0);
        }

        else if(direzione == -1)
        {
            bullet.transform.localEulerAngles = Vector3.zero;
        }
           
    }

    void Fire()
    {
        for (int i = 0; i < bullets.Count; i++)
        {
            // Uses the first inactive pooled bullet, places it one unit above the enemy, rotates
            // it 180 around z when facing the start-side turn, and stops after one shot.
            if (!bullets[i].activeInHierarchy)
            {
                if (lancia_dx)
                {
                    bullets[i].transform.position = transform.position + pointOfFire;
                    bullets[i].transform.rotation = Quaternion.Euler(0, 0, 180);
                    bullets[i].SetActive(true);
                    if (myAudio)
                    {
                        myAudio.Play();
                    }

                    break;
                }
                    
                else
                {
                    bullets[i].transform.position = transform.position + pointOfFire;
                    bullets[i].transform.rotation = Quaternion.identity;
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

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Bullets"))
        {
           if(!myCanvas.activeInHierarchy)
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }

            // Each bullet removes 35 of 100 health, so the third hit (100 to -5) triggers
            // EnemyDead.
            if (health > 0)
            {
                health -= 35f;
            }
            
            GameManager.Score += 50;
            healthBar.fillAmount = health / starthealth;

            if(health <= 0)
            {
                EnemyDead();
            }
        }
    }

    /// <summary>
    /// Health drops once more, for example from -5 to -40. The killing hit's score totals 200.
    /// </summary>
    public void EnemyDead()
    {
        health -= 35f;
        GameManager.Score += 150;
        healthBar.fillAmount = health / starthealth;
        anim.SetBool("isDead", true);
       gameObject.GetComponent<Collider>().enabled = false;
        Instantiate(objToInst[Random.Range(0, objToInst.Length)], transform.position + Vector3.up, Quaternion.identity);
        Invoke("DisableEnemy", 2f);
    }

    void DisableEnemy()
    {
        gameObject.SetActive(false);
        Instantiate(Explosion, transform.position + Vector3.up, Quaternion.identity);
    }

}
