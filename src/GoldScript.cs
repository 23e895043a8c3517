/*
 * A gold pickup that acts only once. On the first Player trigger it disables its collider, adds
 * 100 to GameManager.GoldScore and hides its mesh. It is destroyed one second later, so its
 * AudioSource still exists while the sound plays.
 */
using UnityEngine;

public class GoldScript : MonoBehaviour {

    AudioSource myAudio;

    private MeshRenderer mesh;
    public static bool isPassed;
    private Collider col;

    // Use this for initialization
    void Start()
    {
        myAudio = GetComponent<AudioSource>();
        isPassed = false;
        col = GetComponent<Collider>();
        col.enabled = true;     
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Player"))
        {
            col.enabled = false;
            isPassed = !isPassed;
            if (myAudio)
            {
                myAudio.Play();
            }
            mesh = GetComponent<MeshRenderer>();
            GameManager.GoldScore += 100;
            mesh.enabled = false;
            Destroy(gameObject, 1f);
        }
        
    }
}
