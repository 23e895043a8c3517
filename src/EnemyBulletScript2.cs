using UnityEngine;

public class EnemyBulletScript2 : MonoBehaviour
{
    Rigidbody rb;
    public float speed = 1f;
    float direzione;
 
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }
    void OnEnable()
    {
        // The facing is taken from Enemy2's static one when the bullet is fired, so a later turn
        // does not reverse it in flight.
        direzione = Enemy2.direzione;
    }
    void FixedUpdate()
    {
      // Values of direzione other than 1 or -1 keep the last velocity.
      if(direzione == 1){
          rb.velocity = new Vector3(speed, 0, 0);
      }
      else if(direzione == -1){
        rb.velocity = new Vector3(-speed, 0, 0);
      }
    }   

    
}
