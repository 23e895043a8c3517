/*
 * Every frame, turns each object in obj1 so it faces Target's transform.
 */
using UnityEngine;

public class MyLoockAt : MonoBehaviour
{
    [Header("LookAt")]
    [SerializeField]
    private GameObject Target;
    [SerializeField]
    private GameObject[] obj1;
    
    void Update()
    {
        foreach(GameObject obj in obj1)
        {
            obj.transform.LookAt(Target.transform);
        }
    }
}
