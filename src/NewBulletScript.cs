using UnityEngine;

public class NewBulletScript : MonoBehaviour
{
    private Rigidbody rb;
    [SerializeField] float velocita = 4.0f;
    [SerializeField] float direzione = 1.0f;
    
    
    // Start is called before the first frame update
    void Start()
    {
        rb = this.GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        // Reset every physics step; direzione's sign sets the heading, e.g. 4 * -1 moves left at
        // 4.
        rb.velocity = new Vector3 (velocita * direzione, 0f, 0f);
    }
}
