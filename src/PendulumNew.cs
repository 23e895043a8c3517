/*
 * Swings a Rigidbody like a pendulum. Awake tilts it by Init_Angle around z and gives it an
 * impulse at GravityPoint. Every update pins its position to the starting point so it can only
 * rotate. FixedUpdate pushes at GravityPoint with the part of gravity that lies across the local
 * up axis.
 */
using UnityEngine;

public class PendulumNew : MonoBehaviour
{
    [SerializeField] Transform GravityPoint;

    Rigidbody RBody;

    Vector3 AcPoint;

    [SerializeField] float Init_Angle;
    [SerializeField] float Init_Force_Forward;
    [SerializeField] float Init_Force_Right;

    void Awake()
    {
        RBody = GetComponent<Rigidbody>();

        AcPoint = transform.position;
        transform.localEulerAngles = Vector3.forward * Init_Angle;

        Vector3 _force = GravityPoint.forward * Init_Force_Forward + GravityPoint.right * Init_Force_Right;
        RBody.AddForceAtPosition(_force, GravityPoint.position, ForceMode.Impulse);
    }

    void Update()
    {
        // Pinning the position in both updates keeps the pivot from drifting.
        transform.position = AcPoint;
    }

    void FixedUpdate()
    {
        transform.position = AcPoint;

        Vector3 _normal = -transform.up;    
        Vector3 _gravity = -9.81f * Vector3.up;

        // Removing the component of gravity along the normal leaves the tangential part, so
        // hanging straight down gives zero push.
        Vector3 _tangent = _gravity - (Vector3.Dot(_normal, _gravity)) * _normal;

        this.RBody.AddForceAtPosition(_tangent, GravityPoint.position);
    }
}
