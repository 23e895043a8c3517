using UnityEngine;

public class MyFrustCulling : MonoBehaviour {

    private Camera cercaCamera;
    private Renderer myRend;
    //Script da attivare/disattivare
    private BulletFireScript codice;

    // Use this for initialization
    void Start () {

        cercaCamera = Camera.main;
        myRend = GetComponent<Renderer>();
        // Needs a Renderer and a BulletFireScript on the same object.
        codice = GetComponent<BulletFireScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
        // isVisible is true if any camera renders it, including the Scene view, not only
        // Camera.main.
        if (myRend.isVisible)
        {
            codice.enabled = true;
            Debug.Log("sono visibile eseguo il codice");
        }
        else
        {
            codice.enabled = false;
        }
    }
}
