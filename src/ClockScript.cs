/*
 * Player-tagged entry flips the shared static isPassed, plays the clock's sound if it has one,
 * hides its mesh and destroys it one second later; each clock's Start resets isPassed to false.
 */
using UnityEngine; 

public class ClockScript : MonoBehaviour
{ 
    public static bool isPassed;

    AudioSource myAudio;

    private MeshRenderer mesh;

    private Collider col;

    void Start()
    {
        myAudio = GetComponent<AudioSource>();
        isPassed = false;
        col = GetComponent<Collider>();
        col.enabled = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Stops repeat triggers during that one-second wait.
            col.enabled = false;

            isPassed = !isPassed;

            if (myAudio)
                myAudio.Play();

            mesh = GetComponent<MeshRenderer>();
            mesh.enabled = false;
            Destroy(gameObject, 1.0f);


        }
    }
} 
