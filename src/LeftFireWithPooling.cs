/*
 * Fires a pooled projectile from this object's first child. A LeftControl press or a new
 * touch-button press starts CoFireLeft. That coroutine waits 0.2 s, then FireLeft takes an object
 * from LeftNOPS.Current, copies child 0's position and rotation onto it, and activates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeftFireWithPooling : MonoBehaviour
{
    protected static JoyFireButton joyFireButton;

    float retardFireTime;
    WaitForSeconds delay;
    bool wasPressedFire;

    private void Start()
    {

        joyFireButton = FindObjectOfType<JoyFireButton>();

        retardFireTime = 0.2f;
        // One WaitForSeconds is built here and reused by every shot's coroutine.
        delay = new WaitForSeconds(retardFireTime);
    }

    void Update()
    {
        // The touch button fires once per press, as the key does with GetKeyDown.
        if (Input.GetKeyDown(KeyCode.LeftControl) || (joyFireButton.pressedFire && !wasPressedFire))
        {
            StartCoroutine("CoFireLeft");

        }
        wasPressedFire = joyFireButton.pressedFire;
    }

    void FireLeft()
    {

        GameObject _gameObj = LeftNOPS.Current.GetPooledObject();

        // LeftNOPS returns null when no object is inactive and willGrow is false. In that case no
        // shot happens.
        if (_gameObj == null)
        {
            return;
        }

        _gameObj.transform.position = gameObject.transform.GetChild(0).transform.position;
        _gameObj.transform.rotation = gameObject.transform.GetChild(0).transform.rotation;
        _gameObj.SetActive(true);

    }

    public IEnumerator CoFireLeft()
    {
        yield return delay;
        FireLeft();
    }

}
