/*
 * Walks a Rigidbody back and forth along x. FixedUpdate moves it walkSpeed units forward per
 * physics step, not scaled by time. Update turns it to yaw 90 once it is behind its start x, and
 * to yaw -90 at or beyond dest, which is 290 by default.
 */
using UnityEngine;


public class GhosTEnemy : MonoBehaviour
{
    Rigidbody rb;
    [SerializeField] public float walkSpeed = 5f;
    [SerializeField] Vector3 destinazione;
    [SerializeField] float dest = 290f;
    Vector3 posizioneStart;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        destinazione = new Vector3(dest, 0f, 0f);
        posizioneStart = transform.position;
    }

    private void FixedUpdate()
    {
        rb.MovePosition(transform.position + transform.forward * walkSpeed);
    }

    void Update()
    {
        if (transform.position.x < posizioneStart.x)
        {
            transform.localEulerAngles = new Vector3(0, 90, 0);
        }

        if (transform.position.x >= destinazione.x)
        {
            transform.localEulerAngles = new Vector3(0, -90, 0);
        }
    }
}
