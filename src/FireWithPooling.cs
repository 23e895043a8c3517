/*
 * Fires a pooled projectile from this object's first child. A LeftControl press or a new press of
 * the touch fire button starts CoFireRight. That coroutine waits 0.2 s, then FireRight takes an
 * object from NewObjectPoolerScript.Current, copies child 0's position and rotation onto it, and
 * activates it. joyFireButton is static, so every instance shares the one found by the last Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireWithPooling : MonoBehaviour
{
    protected static JoyFireButton joyFireButton;

    private static FireWithPooling singletone = null;
    public static FireWithPooling Singletone { get 
        {
            if (singletone == null)
            {
                singletone = new FireWithPooling();
            }
            return singletone;
        }
        set => singletone = value; }


  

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
        // The fire button must exist in the scene or this dereference fails; each press of the key
        // or the touch button queues a shot delayed 0.2 s.
        if (Input.GetKeyDown(KeyCode.LeftControl) || (joyFireButton.pressedFire && !wasPressedFire))
        {
            StartCoroutine("CoFireRight");

        }
        wasPressedFire = joyFireButton.pressedFire;
    }

    public void FireRight()
    {

        GameObject _gameObj = NewObjectPoolerScript.Current.GetPooledObject();

        // When the pool hands back null, the shot is skipped and nothing else changes.
        if (_gameObj == null)
        {
            return;
        }

        _gameObj.transform.position = gameObject.transform.GetChild(0).transform.position;
        _gameObj.transform.rotation = gameObject.transform.GetChild(0).transform.rotation;
        _gameObj.SetActive(true);

    }



    public IEnumerator CoFireRight()
    {
        yield return delay;
        this.FireRight();
    }
}
