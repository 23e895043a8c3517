/*
 * Keeps one static pool per closed generic type: each instance registers itself in Awake, and
 * instances that wake before the first Pool_Get switch themselves off. Pool_Get activates and
 * returns an inactive one, or clones the first entry to grow. Destroying any instance clears the
 * whole pool and its counters.
 */
using System.Collections.Generic; 

using UnityEngine; 
 
public class _Pool <T> : MonoBehaviour where T : MonoBehaviour
{ 
    private static List <T> Pool = new List <T> ();

    private static int Pool_Index = 0;

    private static int Pool_Range = 0;
    protected virtual void Awake () 
    { 
        Pool.Add (this as T); 

        if (Pool_Range == 0)
        { 
            gameObject.SetActive (false); 
        } 
    } 

    protected virtual void OnDestroy () 
    {
        if (Pool.Count == 0)
        {
            return; 
        } 

        Pool.Clear (); 

        Pool_Index = 0; 

        Pool_Range = 0; 
    } 

    protected static T Pool_Get ()
    { 
        T ret = null; 

        if (Pool_Range == 0)
        { 
            Pool_Range = Pool.Count; 
        } 

        // Scans in a circle starting just after the last hit, with the range fixed at the first
        // call: with range 4 and index 2 it checks 3, 0, 1, then 2.
        for (int i = 1; i <= Pool_Range; i++)
        {
            int index = i + Pool_Index;

            if (index >= Pool_Range)
            {
                index -= Pool_Range; 

            } 

            if (Pool [index].gameObject.activeSelf)
            { 
                continue; 
            } 

            ret = Pool [index]; 
            Pool_Index = index; 
            break; 
        } 

        if (ret == null)
        {
            // The clone's Awake appends it to Pool and, with the range nonzero, leaves it active;
            // the range grows by one to cover it.
            ret = Instantiate (Pool[0].GetComponent<T>()); 

            Pool_Range++; 
        } 

        ret.gameObject.SetActive (true); 

        return ret; 
    } 
} 
