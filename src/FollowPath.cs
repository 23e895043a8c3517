/*
 * Moves this object along a PathDefinition, whose enumerator yields the points back and forth
 * without end. Start snaps the object to the first point. Each Update steps toward the current
 * point, and once within MaxDistanceToGoal it advances the enumerator to the next point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FollowPath : MonoBehaviour
{
    public FollowType Type = FollowType.MoveTowards;
    public PathDefinition Path;
    public float Speed = 1.0f;
    public float MaxDistanceToGoal = 1.0f;

    private IEnumerator<Transform> _currentPoint;

    public enum FollowType
    {
        MoveTowards,
        Lerp
    }

    public void Start()
    {
        if (Path == null)
        {
            return;
        }

        _currentPoint = Path.GetPathEnumerator();
        _currentPoint.MoveNext();

        if (_currentPoint.Current == null)
        {
            // With no points, Current stays null, so Update leaves the object where it is.
            return;
        }
         transform.position = _currentPoint.Current.position;
    }

    public void Update()
    {
        if (_currentPoint == null || _currentPoint.Current == null)
        {
            return;
        }

        if (Type == FollowType.MoveTowards)
        {
            // MoveTowards covers at most Speed units per second and never overshoots the point.
            transform.position = Vector3.MoveTowards(transform.position, _currentPoint.Current.position, Time.deltaTime * Speed);
            
        }
        else if (Type == FollowType.Lerp)
        {
            // Lerp closes a fraction Speed times deltaTime of the remaining gap, for example about
            // 1.7% per frame at Speed 1 and 60 fps, so it slows near the point.
            transform.position = Vector3.Lerp(transform.position, _currentPoint.Current.position, Time.deltaTime * Speed);
           
        }

        var distanceSquared = (transform.position - _currentPoint.Current.position).sqrMagnitude;
        // Squared distances avoid a square root. MaxDistanceToGoal 1 means within 1 unit.
        if (distanceSquared < MaxDistanceToGoal * MaxDistanceToGoal)
        {
            _currentPoint.MoveNext();
           
        }
        
    }

   
}
