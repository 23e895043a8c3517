/*
 * Patrols an enemy along x between its start position and x = dest, turning by setting its Y
 * rotation, while FixedUpdate pushes it forward each physics step. Bullet-layer hits take 35
 * health, add score and refresh the health bar. The hit that reaches zero calls EnemyDead, which
 * hides the body with an explosion after one second, then spawns a random drop and destroys the
 * object after two.
 */
using UnityEngine;

using UnityEngine.UI;

 

public class BerryMovement : MonoBehaviour

{

    private Rigidbody rb;

    [SerializeField]

    public float walkSpeed = 5;

    [SerializeField]

    private Vector3 destinazione;

    private Vector3 posizioneStart;

    [SerializeField]

    private float dest = 46.0f;

    [Header("Life")]

    public float starthealth;

    private float health;

    public Image healthBar;

    [Header("HealtBar")]

    public GameObject myCanvas;

    [Header("ObjtsToInstantiate")]

    public GameObject[] objToInst;

    public GameObject Explosion;

 

    // Use this for initialization

    void Start()

    {

        // Overrides the inspector value, so every berry starts at 100 health.
        starthealth = 100.0f;

        health = starthealth;

        rb = GetComponent<Rigidbody>();

        destinazione = new Vector3(dest, 0, 0);

        posizioneStart = transform.position;

    }

 

    void FixedUpdate()

    {

        // Moves walkSpeed units per physics step with no deltaTime scaling, along whichever way
        // the Y rotation faces.
        rb.MovePosition(transform.position + transform.forward * walkSpeed);

    }

 

    void Update()

    {

        // Between the two bounds the current heading is kept, which makes the berry walk back and
        // forth.
        if (transform.position.x < posizioneStart.x)

        {

            transform.localEulerAngles = new Vector3(0, 90, 0);

        }

        if (transform.position.x >= destinazione.x)

        {

            transform.localEulerAngles = new Vector3(0, -90, 0);

        }

 

    }

 

    private void OnCollisionEnter(Collision collision)

    {

        // A dying berry (health at or below zero) takes no more hits, so EnemyDead runs once.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Bullets") && health > 0)

        {

            if (myCanvas.activeInHierarchy == false)

                this.transform.GetChild(0).gameObject.SetActive(true);

            if (health > 0)

            {

                // Example: health goes 100, 65, 30, then -5, so the third hit kills; each hit adds
                // 50 and the kill adds 150 more, 300 in all.
                health -= 35.0f;

            }

            GameManager.Score += 50;

            healthBar.fillAmount = health / starthealth;

            if (health <= 0)

                EnemyDead();

        }

    }

 

    #region EnemyDies

 

    public void EnemyDead()

    {

        health -= 35.0f;

        GameManager.Score += 150;

        healthBar.fillAmount = health / starthealth;

        Invoke("DisableEnemy", 1f);

        Invoke("DeadToTime", 2f);

    }

 

    void DisableEnemy()

    {

        // Hides the first four children, so the prefab needs at least four.
        for(int i = 0; i < 4; i++)

        {

            this.transform.GetChild(i).gameObject.SetActive(false);

        }

        Instantiate(Explosion, transform.position + Vector3.up, Quaternion.identity);

    }

 

    void DeadToTime()

    {

        // The int overload of Range excludes its upper bound, so any entry can be picked; the
        // array must not be empty.
        Instantiate(objToInst[Random.Range(0, objToInst.Length)], transform.position + Vector3.up, Quaternion.identity);

        Destroy(this.gameObject);

    }

    #endregion

}
