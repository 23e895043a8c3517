using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Patrols on x between its start position and dest, chasing faster when a raycast finds the
/// player, and turning at both ends.
/// </summary>
public class Enemy2 : MonoBehaviour
{
    public GameObject Explosion;

    [Header("Target")]
    public GameObject Target;
    public float distanceToPlayer; 

    private WaitForSeconds delayDot5;
    
    AudioSource myAudio;
    
    private RaycastHit hit;
    //Chi posso colpire
    private LayerMask layerPlayer;
    private LayerMask layerBullets;
  
    [SerializeField]
    private bool lancia_dx = true;

    [Header("Life")]
    public float starthealth;
    private float health;
    public Image healthBar;
    public GameObject myCanvas;

    //Direzione vecchia direzione del personaggio 1/-1 destra/sinistra
    public static float direzione;

    [SerializeField]
    public float walkSpeed = 5;

    private Rigidbody rb;

    //Punti di arrivo del personaggio
    [SerializeField]
    private Vector3 destinazione;
    private Vector3 posizioneStart;
    [SerializeField]
    private float dest = 46;

    private Vector3 posizioneRay;

    [Header("Fire")]
    [Space]
    private Vector3 pointOfFire;
    public GameObject bullet;
    private List<GameObject> bullets;
    public float fireTime = 0.05f;

    public int pooledAmount = 1;

    [Header("SWORD")]
    private Rigidbody rbSword;

    [Header("ANIMATOR")]
    Animator anim;

    [Header("ObjtsToInstantiate")]
    public GameObject[] objToInst;

    void Start()
    {
        delayDot5 = new WaitForSeconds(.5f);
        myAudio = GetComponent<AudioSource>();

        //Life
        starthealth = 100;
        health = starthealth;

        rbSword = bullet.GetComponent<Rigidbody>();
        // Mask with only layer 9 set, so the raycasts below ignore every other layer.
        layerPlayer = 1 << 9;
        layerBullets = 1 << 13;

        //non lancio a destra all'inizio
        direzione = 1;

        rb = GetComponent<Rigidbody>();

        destinazione = new Vector3(dest, 0, 0);
        posizioneStart = transform.position;
        posizioneRay = Vector3.up;

        anim = GetComponent<Animator>();

        pointOfFire = Vector3.up;
        bullets = new List<GameObject>();
        for (int i=0; i < pooledAmount; i++)
        {
            GameObject objB = Instantiate(bullet);
            objB.SetActive(false);
            bullets.Add(objB);
        }
    }

    void FixedUpdate()
    {
        //Mi direziono verso il player vedendolo a 15 unita di distanza con il raycast
        //Minimo a partire da 5 proseuo altrimenti sono gia sopra
        Debug.DrawRay(transform.position + posizioneRay, transform.forward * 15, Color.red);
        Debug.DrawRay(transform.position + posizioneRay, -transform.forward * 17, Color.yellow);
        // Both rays start 1 unit above the pivot and reach 15 units ahead and 17 behind. If the
        // player is seen within 5 units, the enemy does not move at all.
        if (Physics.Raycast(transform.position + posizioneRay, transform.forward, out hit, 15, layerPlayer) ||
            Physics.Raycast(transform.position + posizioneRay, -transform.forward, out hit, 17, layerPlayer))
        {
            if ((distanceToPlayer = Vector3.Distance(transform.position, Target.transform.position)) > 5f)
            {
                // The step is not scaled by time: with walkSpeed 5 the chase moves 11.5 units per
                // physics step.
                rb.MovePosition(transform.position + transform.forward * (walkSpeed * 2.3f));
            }
        }
        else
        {
            rb.MovePosition(transform.position + transform.forward * walkSpeed);
        }
        //Se arrivooltre posizioneStart mi giro posizione attuale viene settata direzione negativa
        if(transform.position.x < posizioneStart.x)
        {
            direzione = 1;
            lancia_dx = true;
            transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        //Se arrivo alla destinazione mi giro movimento sia bullet fire x sia movimento
        //Destinazione e 45 ma dal rb si ferma a 35 quindi ho aumentato a 46 in modo da
        //Arrivare a 45
        if (transform.position.x >= destinazione.x)
        {
            direzione = -1;
            lancia_dx = false;
            transform.localEulerAngles = new Vector3(0, -90, 0);
        }
        //Se direzione 1 la prefab bullets destra
        //direzione -1 la prefab bullet sinistra
        if (direzione == 1)
        {
            //Vettori eugali e nn vedevo la spada
            bullet.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else if (direzione == -1)
        {
            //Erano dentro il muro non visibili
            bullet.transform.localEulerAngles = Vector3.zero;
        }
    }

    private void Fire2()
    {
        for(int i = 0; i < bullets.Count; i++)
        {
            // Uses the first inactive pooled bullet, one per call. If none is free, the shot is
            // skipped.
            if(!bullets[i].activeInHierarchy)
            {
                if(lancia_dx)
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

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Bullets"))
        {
            if(!myCanvas.activeInHierarchy)
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }
            // Each hit takes 35: 100 → 65 → 30 → -5, so the third hit kills.
            if (health > 0)
            {
                health -= 35;
            }

            GameManager.Score += 50;

            // Health can drop below zero, and fillAmount clamps the result to 0.
            healthBar.fillAmount = health / starthealth;
            if (health <= 0)
            {
                EnemyDead();
            }
        }

    }

    //Fa partire Dead() con 2 secondi e distruggi l'obj
    public void EnemyDead()
    {
        // Takes another 35 and adds 150, so a three-hit kill scores 3 × 50 + 150 = 300.
        health -= 35;
        GameManager.Score += 150;
        healthBar.fillAmount = health / starthealth;
        anim.SetBool("isDead", true);
        // Disable the collider
        GetComponent<Collider>().enabled = false;
        // Integer Random.Range excludes the max, so any element can drop. objToInst must not be
        // empty.
        Instantiate(objToInst[Random.Range(0, objToInst.Length)], transform.position + Vector3.up, Quaternion.identity);
        // Called by name, so renaming DisableEnemy breaks this without a compile error.
        Invoke("DisableEnemy", 2f);
    }

    //Attivo l'esplosione
    void DisableEnemy()
    {
        gameObject.SetActive(false);
        Instantiate(Explosion, transform.position + Vector3.up, Quaternion.identity);
    }
}
