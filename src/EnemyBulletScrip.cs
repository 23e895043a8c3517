using UnityEngine;

public class EnemyBulletScrip : MonoBehaviour
{
    Rigidbody Robj1;
    public float speed = 1f;
 
    void Start()
    {
        Robj1 = GetComponent<Rigidbody>();
    }
    void FixedUpdate()
    {
      // Reads Enemy1's static facing every physics step; values other than 1 or -1 keep the last
      // velocity.
      if(Enemy1.direzione == 1){
          Robj1.velocity = new Vector3(speed * 1f, 0, 0);
      }
      else if(Enemy1.direzione == -1){
        Robj1.velocity = new Vector3(speed * -1f, 0, 0);
      }
    }   

    
}
