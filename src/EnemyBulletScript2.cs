using UnityEngine;

public class EnemyBulletScript2 : MonoBehaviour
{
    Rigidbody Robj1;
    public float speed = 1f;
 
    void Start()
    {
        Robj1 = GetComponent<Rigidbody>();
    }
    void FixedUpdate()
    {
      // Reads Enemy2's static facing every physics step; values other than 1 or -1 keep the last
      // velocity.
      if(Enemy2.direzione == 1){
          Robj1.velocity = new Vector3(speed * 1f, 0, 0);
      }
      else if(Enemy2.direzione == -1){
        Robj1.velocity = new Vector3(speed * -1f, 0, 0);
      }
    }   

    
}
