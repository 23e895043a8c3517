/*
 * Marks a position for a limited time: _Get takes a free one from _Pool, places it and sets its
 * lifetime from Pendolo._TraceTime. Update counts that down and deactivates it, freeing it for
 * reuse.
 */
using UnityEngine; 

public class _Trace : _Pool <_Trace>
{ 
    [SerializeField]
    private float LifeTime = 12.0f; 

    public static void _Get (Vector3 posi)
    {
        _Trace trace  = Pool_Get (); 

        trace.LifeTime = Pendolo._TraceTime; 

        trace.transform.position = posi; 
    } 

    private void Update ()
    { 
        LifeTime -= Time.deltaTime;

        if (LifeTime > 0f)
        { 
            return;
        } 

        gameObject.SetActive (false); 

    } 
}
