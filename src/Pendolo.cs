using UnityEngine;

/// <summary>
/// Pendulum pinned at AcPoint: only rotation comes from forces, with a custom gravity applied at
/// GravityPoint.
/// </summary>
public class Pendolo : MonoBehaviour
{
    [SerializeField]
    private Transform GravityPoint;             //Puntiamo in questo punto per la forza

    private Rigidbody RBody;
    private Vector3 AcPoint;                    //Punto da dove calcolare per la forza del corpo

    [SerializeField]
    private float Init_Angle;                   //Angolo iniziale
    [SerializeField]
    private float Init_Force_Forward;           //Forza iniziale per il lancio da punto di arrivo
    [SerializeField]
    private float Init_Force_Right;
    [SerializeField]
    private float TraceTime;                    //Tempo trace5

    //Tempo trace
    public static float _TraceTime = 0;

    // Use this for initialization
    void Awake()
    {
        // Static, so one value is shared by all Pendolo instances and the last Awake wins.
        _TraceTime = TraceTime;                 //setto la variabile statica
        RBody = GetComponent<Rigidbody>();      //Corpo del pendolo
        AcPoint = transform.position;           //AcPoint setto la posizione, viene usata per bloccare il movimento lungo x,y,z
        // Initial tilt about z, in degrees.
        transform.localEulerAngles = Vector3.forward * Init_Angle;
        //Force setto la forze da applicare alla posizione del giunto della asta posizione del forward
        Vector3 _Force = GravityPoint.forward * Init_Force_Forward + GravityPoint.right * Init_Force_Right;
        // One impulse at GravityPoint, off the pivot, so it starts a swing instead of a push.
        RBody.AddForceAtPosition(_Force, GravityPoint.position, ForceMode.Impulse);
    }

    void Update()
    {
        transform.position = AcPoint;           //continuo ad bloccare l'oggetto in AcPoint perche viene lanciata laterlamente e cade
    }

    void FixedUpdate()
    {
        // Re-pinned every step so forces can only rotate the body.
        transform.position = AcPoint;
        _Trace._Get(GravityPoint.position);      //tiro linea
        //Calculate
        Vector3 _RealForce = -transform.up;
        Vector3 _Gravity = -9.81f * Vector3.up;
        // Removes gravity's part along the rod. Hanging straight down gives 0; at 90° the full
        // 9.81 remains.
        Vector3 _Tangente = _Gravity - Vector3.Dot(_RealForce, _Gravity) * _RealForce;
        // Default ForceMode.Force, so the effect divides by mass.
        RBody.AddForceAtPosition(_Tangente, GravityPoint.position);
    }

}
