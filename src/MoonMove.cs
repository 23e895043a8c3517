using UnityEngine;

public class MoonMove : MonoBehaviour {
    //Muove la luna
    [SerializeField]
    private float velocita = 1;

    //Moviemento continuo orizzontale con la velocita / frame
    void Update()
    {
        // Local x in units per second. Because it uses deltaTime, it stops while timeScale is 0.
        transform.Translate(Time.deltaTime * velocita, 0, 0);
    }
}
