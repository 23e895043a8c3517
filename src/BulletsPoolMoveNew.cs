using UnityEngine;

public class BulletsPoolMoveNew : MonoBehaviour{

    Rigidbody rb;

    [SerializeField]
    private float velocita = 4f;
    [SerializeField]
    private float direzione = 1f;


    private void Start(){
        rb = GetComponent<Rigidbody>();
    }



    private void FixedUpdate(){//No need for deltatime when setting the velocity directly
        // Overwritten every physics step, so gravity and collisions never change it; direzione's
        // sign picks the direction.
        rb.velocity = new Vector3(velocita * direzione, 0, 0);
    }

}
