using UnityEngine;

/// <summary>
/// Waypoints of DragonEnemy: this object's children, in order.
/// </summary>
public class WayPointSecond : MonoBehaviour
{
    public static Transform[] points;

    // Awake runs before any Start, so the dragon finds the points filled.
    void Awake()
    {
        points = new Transform[transform.childCount];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = transform.GetChild(i);
        }
    }
}
