/*
 * Pause button state: pressdPause is true while a pointer holds the button and resets on release,
 * for polling.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JoyPauseButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [HideInInspector]
    public bool pressdPause;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressdPause = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressdPause = false;
    }
}
