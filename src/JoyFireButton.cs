/*
 * Fire button state: pressedFire stays true from pointer down until pointer up, so other scripts
 * can poll it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JoyFireButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [HideInInspector]
    public bool pressedFire;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressedFire = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressedFire = false;
    }
}
