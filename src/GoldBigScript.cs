/*
 * Gold pickup. When a Player-tagged collider enters, it disables its collider, plays its sound,
 * hides its mesh and first child, adds 200 to GameManager.GoldScore, and destroys itself one
 * second later.
 */
using UnityEngine;

public class GoldBigScript : MonoBehaviour
{
    public static bool isPassed;
    AudioSource myAudio;
    MeshRenderer mesh;
    Collider col;
    // Start is called before the first frame update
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
            col.enabled = false;
            // isPassed is static, so every pickup flips the same flag, and every Start resets it
            // to false.
            isPassed = !isPassed;

            if (myAudio)
            {
                myAudio.Play();
            }

            mesh = GetComponent<MeshRenderer>();
            transform.GetChild(0).gameObject.SetActive(false);
            GameManager.GoldScore += 200;
            mesh.enabled = false;
      
            Destroy(gameObject, 1f);
        }
    }
}
