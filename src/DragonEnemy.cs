/*
 * Drives a dragon enemy along the shared WayPointSecond.points, pushing its Rigidbody toward the
 * current waypoint and turning it smoothly to face that way. Rays ahead of and behind it look for
 * the player; on a hit it shows its fire child for three seconds and plays the fire clip. Bullet
 * hits lower its health and the health bar and add score. When health runs out, the linked Door's
 * Animator opens, a random drop appears at the door, and two seconds later the dragon is hidden
 * and an explosion spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DragonEnemy : MonoBehaviour
{
    [Header("Life")]
    public float starthealth;
    private float health;
    public Image healthBar;
    public GameObject myCanvas;

    [Header("ObjtsToInstantiate")]
    public GameObject[] objToInst;

    public float speed;
    public Transform target;
    
    private int wavepointIndex ;
    private Vector3 dir;

    Rigidbody rb;
    RaycastHit hit;
    LayerMask layerPlayer;
    Vector3 posizioneRay;
    public GameObject TargetPlayer;
    public float distanceToPlayer;

    WaitForSeconds delay;

    public GameObject Door;
    Animator anim;
    AudioSource dragonSourceAudio;
    [SerializeField] AudioClip fireAudio;
    bool playAudio;
    public GameObject explosion;
    public float walkSpeed = 0.5f;

    private void Start()
    {
        // Inspector values for starthealth and speed are replaced here, and health starts full.
        starthealth = 500f;
        health = starthealth;
        speed = 0.02f;
        wavepointIndex = 0;
        target = WayPointSecond.points[0];
     

        rb = GetComponent<Rigidbody>();

        // Bit mask that selects only layer 9 for the player raycasts.
        layerPlayer = 1 << 9;
        // This offset is added in world space, so the ray origin does not turn with the dragon.
        posizioneRay = new Vector3(0, 2, -1);
        
        delay = new WaitForSeconds(3);

        // Each dragon keeps its own door's Animator; the death branch opens that door.
        anim = Door.GetComponent<Animator>();
        dragonSourceAudio = GetComponent<AudioSource>();
    }

    private void Update()
    {
        

        dir = target.position - transform.position;
     
        // Within 6 units the next waypoint becomes the target, but dir still holds the old target,
        // so the new heading takes effect on the next frame.
        if (Vector3.Distance(transform.position, target.position) <= 6)
        {
            GetNextWaypoint();
        }

        Quaternion lookRot = Quaternion.LookRotation(dir);
        // Lerping by deltaTime covers part of the remaining angle each frame, and only the yaw is
        // kept, so the dragon stays upright.
        Vector3 rotation = Quaternion.Lerp(gameObject.transform.rotation, lookRot, Time.deltaTime).eulerAngles;
        gameObject.transform.rotation = Quaternion.Euler(0f, rotation.y, 0f);

      
    }

    private void FixedUpdate()
    {

        // Both rays reach 12 units. The clip plays only when the source is not already playing.
        if (Physics.Raycast(transform.position + posizioneRay, transform.forward, out hit, 12, layerPlayer)
       || Physics.Raycast(transform.position + posizioneRay, -transform.forward, out hit, 12, layerPlayer))
        {
            StartCoroutine("FireHold");

            playAudio = true;
            if (playAudio && !dragonSourceAudio.isPlaying)
            {
                PlayAudioFire();
            }

        }

        // VelocityChange ignores mass and adds speed to the current velocity on every physics step
        // instead of setting it.
        rb.AddForce(dir.normalized * speed, ForceMode.VelocityChange);
        Debug.DrawRay(transform.position + posizioneRay, transform.forward * 12, Color.red);
        Debug.DrawRay(transform.position + posizioneRay, transform.forward * 12, Color.yellow);
    }

        void GetNextWaypoint()
    {
        // At the last waypoint the index stops advancing, so the dragon keeps steering toward the
        // final point.
        if (wavepointIndex >= WayPointSecond.points.Length - 1 && transform.gameObject != null)
            return; 
    
             wavepointIndex++;
            target = WayPointSecond.points[wavepointIndex];
    }


        void DeadToTime() 
    {
        Destroy(transform.gameObject);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Bullets"))
        {
           if(!myCanvas.activeInHierarchy)
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }

            // With 500 health and 35 per hit, fourteen hits leave 10, and the fifteenth takes it
            // to -25, which opens the door and calls EnemyDead.
            if (health > 0)
            {
                health -= 35f;
            }
            
            GameManager.Score += 50;
            healthBar.fillAmount = health / starthealth;

            if(health <= 0)
            {
                anim.SetBool("IsOpen", true);
                EnemyDead();
            }
        }
    }

    /// <summary>
    /// The killing bullet scores 200 in total, 50 in OnCollisionEnter and 150 here. Disabling this
    /// collider ends further collision events on it, and the Invoke hides the dragon two seconds
    /// later.
    /// </summary>
    public void EnemyDead()
    {
        health -= 35f;
        GameManager.Score += 150;
        healthBar.fillAmount = health / starthealth;
        
       gameObject.GetComponent<Collider>().enabled = false;
        Instantiate(objToInst[Random.Range(0, objToInst.Length)], Door.transform.position, Quaternion.identity);
        Invoke("DisableEnemy", 2f);
    }

    void DisableEnemy()
    {
        gameObject.SetActive(false);
        Instantiate(explosion, transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Shows the fourth child for the three-second delay, then hides it again.
    /// </summary>
    IEnumerator FireHold()
    {
       
        transform.GetChild(3).gameObject.SetActive(true);
        yield return delay;
        transform.GetChild(3).gameObject.SetActive(false);
    }

    void PlayAudioFire()
    {
        dragonSourceAudio.PlayOneShot(fireAudio);
        playAudio = false;
    }
}
