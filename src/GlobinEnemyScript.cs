using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Follows WayPointsFirst.points in order. It is destroyed at the last waypoint or after 60 s,
/// whichever comes first.
/// </summary>
public class GlobinEnemyScript : MonoBehaviour
{
    [Header("Life")]
    public float starthealth;
    private float health;
    public Image healthBar;
    public GameObject myCanvas;

    //Quando uccido un nemico ho un'oggetto random tra un array di punti vita /denaro
    [Header("ObjtsToInstantiate")]
    public GameObject[] objToInst;

    public float speed;

    public Transform target;

    private int wavepointIndex;
    private Vector3 dir;
    private Rigidbody rb;

    // Use this for initialization
    void Start()
    {
        // The Inspector values of starthealth and speed are replaced here.
        starthealth = 100;
        health = starthealth;

        speed = 0.02f;
        
        wavepointIndex = 0;
        // The points array must be filled and non-empty before this Start runs.
        target = WayPointsFirst.points[0];
        rb = GetComponent<Rigidbody>();
        //Dopo 60 secondi questo enemy viene deaactivato
        Invoke("DeadToTime", 60);
    }

    private void Update()
    {
        // Computed per frame and used by FixedUpdate, so the force follows the latest frame's
        // direction.
        dir = target.position - transform.position;

        //Se il blocco e vicino migliore il waypoint target settato a posizione prossima
        if (Vector3.Distance(transform.position, target.position) <= 6f)
        {
            GetNextWaypoint();
        }
        //Direzione target giro il personaggio verso il target
        Quaternion lookrot = Quaternion.LookRotation(dir);
        // Lerp by deltaTime turns it gradually; keeping only yaw keeps it upright.
        Vector3 rotation = Quaternion.Lerp(gameObject.transform.rotation, lookrot, Time.deltaTime).eulerAngles;
        gameObject.transform.rotation = Quaternion.Euler(0, rotation.y, 0);
    }

    void FixedUpdate()
    {
        //Sposto l'enemys verso il target
        rb.AddForce(dir.normalized * speed, ForceMode.VelocityChange);

    }

    //Se sono arrivato a destinazione distruggo il blocco
    void GetNextWaypoint()
    {
        // At the last index it is destroyed instead of advancing, so the index never runs past the
        // array.
        if (wavepointIndex >= WayPointsFirst.points.Length - 1)
        {
            if (gameObject != null)
                Destroy(gameObject);
            return;
        }

        wavepointIndex++;
        target = WayPointsFirst.points[wavepointIndex];
    }

    void DeadToTime()
    {
        Destroy(gameObject);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Bullets"))
        {
            if(!myCanvas.activeInHierarchy)
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }
           
            // Each hit takes 35, so 100 → 65 → 30 → -5 dies on the third hit, while every hit adds
            // 50 score.
            if(health > 0)
            {
                health -= 35;
            }
            GameManager.Score += 50;

            healthBar.fillAmount = health / starthealth;
            if(health <= 0)
            {
                EnemyDead();
            }
        }

    }

    //Fa partire Dead() con 2 secondi e distruggi l'obj
    public void EnemyDead()
    {
        // Another 35 and 150 score, so a three-hit kill gives 300.
        health -= 35;
        GameManager.Score += 150;
        healthBar.fillAmount = health / starthealth;
        // Disable the collider
        GetComponent<Collider>().enabled = false;
        Instantiate(objToInst[Random.Range(0, objToInst.Length)], transform.position + Vector3.up, Quaternion.identity);
        Invoke("DisableEnemy", 2f);
    }

    void DisableEnemy()
    {
        gameObject.SetActive(false);
    }
}
