/*
 * On player contact, reveals the hat, plays any attached sound, hides the pickup and turns on
 * image 2 of the shared drop panel.
 */
using UnityEngine;

public class DropHatScript : MonoBehaviour
{
    public Transform hat;
    private AudioSource myAudio;

    private MeshRenderer mesh;

    // Start is called before the first frame update
    void Start()
    {
        myAudio = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Player"))
        {
            if (!hat.gameObject.activeSelf)
            {
                hat.gameObject.SetActive(true);
            }

            if (myAudio){
                myAudio.Play();
            }

            // Only the first child's mesh is hidden now, so the object and its sound last one more
            // second before being destroyed.
            mesh = gameObject.transform.GetChild(0).GetComponent<MeshRenderer>();
            mesh.enabled = false;
            Destroy(gameObject, 1f);

            if (!DropPanelScript.instance.imageDrop[2].enabled)
            {
                DropPanelScript.instance.imageDrop[2].enabled = true;
            }
        }
    }
}
