/*
 * Follows a PathDefinition's back-and-forth points the same way for an object with a Rigidbody.
 * Start snaps the object to the first point and logs an error when no path is set. Each Update
 * computes the step toward the current point, writes it to transform.position, hands the same
 * position to Rigidbody.MovePosition, and advances to the next point once within
 * MaxDistanceToGoal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowPath_Rb : MonoBehaviour
{
    public FollowType Type = FollowType.MoveTowards;
    public PathDefinition Path;
    public float Speed = 1.0f;
    public float MaxDistanceToGoal = 1.0f;

    Rigidbody rb;
    Vector3 movement;

    private IEnumerator<Transform> _currentPoint;

    public enum FollowType
    {
        MoveTowards,
        Lerp
    }

    public void Start()
    {
        rb = GetComponent<Rigidbody>();
        if (Path == null)
        {
            // _currentPoint stays null, so Update returns at once on every frame.
            Debug.LogError("Path cannot be  null", gameObject);
            return;
        }

        _currentPoint = Path.GetPathEnumerator();
        _currentPoint.MoveNext();

        // A null or empty Points array makes the enumerator yield nothing, so Current is null and
        // the object stays put.
        if (_currentPoint.Current == null)
        {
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
            transform.position = Vector3.MoveTowards(transform.position, _currentPoint.Current.position, Time.deltaTime * Speed);
            // The MovePosition target is the position just written to the transform, so both agree
            // on where the body is.
            rb.MovePosition(transform.position);

        }
        else if (Type == FollowType.Lerp)
        {
            // Lerp closes a fraction Speed times deltaTime of the remaining gap each frame and
            // slows as it nears the point.
            transform.position = Vector3.Lerp(transform.position, _currentPoint.Current.position, Time.deltaTime * Speed);
            rb.MovePosition(transform.position);
        }

        var distanceSquared = (transform.position - _currentPoint.Current.position).sqrMagnitude;
        if (distanceSquared < MaxDistanceToGoal * MaxDistanceToGoal)
        {
            _currentPoint.MoveNext();

        }

    }
}
