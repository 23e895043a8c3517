// Replacement for the touch-joystick asset: the drag offset from the joystick's position, divided
// by its radius and kept inside the unit circle; zero after the pointer goes up.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float radius = 100;
    Vector2 input;

    public float Horizontal => input.x;
    public float Vertical => input.y;

    public void OnPointerDown(PointerEventData eventData) => OnDrag(eventData);

    public void OnDrag(PointerEventData eventData)
    {
        float x = (eventData.position.x - transform.position.x) / radius, y = (eventData.position.y - transform.position.y) / radius;
        float length = (float)Math.Sqrt(x * x + y * y);
        input = length > 1 ? new Vector2(x / length, y / length) : new Vector2(x, y);
    }

    public void OnPointerUp(PointerEventData eventData) => input = new Vector2(0, 0);
}
