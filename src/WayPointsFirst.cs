using UnityEngine;

/// <summary>
/// Waypoints of GlobinEnemyScript: this object's children, in order.
/// </summary>
public class WayPointsFirst : MonoBehaviour
{
    public static Transform[] points;

    // Awake runs before any Start, so the goblin finds the points filled.
    void Awake()
    {
        points = new Transform[transform.childCount];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = transform.GetChild(i);
        }
    }
}
