/*
 * Holds path points. GetPathEnumerator yields them endlessly in ping-pong order, and OnDrawGizmos
 * draws lines between consecutive non-null points in the editor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PathDefinition : MonoBehaviour
{
    public Transform[] Points;

    public IEnumerator<Transform> GetPathEnumerator()
    {
        // With no points the enumerator ends at once, so Current stays null.
        if (Points == null || Points.Length < 1)
            yield break;

        var direction = 1;
        var index = 0;
        while (true)
        {

            yield return Points[index];

            // A single point is yielded forever.
            if (Points.Length == 1)
                continue;

            // Direction reverses at either end, so three points give 0, 1, 2, 1, 0, 1 and so on.
            if (index <= 0)
                direction = 1;
            else if (index >= Points.Length -1)
                direction = -1;

            index = index + direction;
        }
    }

    public void OnDrawGizmos()
    {
        if (Points == null || Points.Length < 2)
        {
            return;
        }

        // Null entries are skipped here, so a line joins the points on either side of a gap.
        var pointList = Points.Where(t => t != null).ToList();
        if (pointList.Count < 2)
        {
            return;
        }

        for (var i = 1; i < pointList.Count; ++i)
        {
            Gizmos.DrawLine(pointList[i - 1].position, pointList[i].position);
        }
    }
}
