using UnityEngine;

/*Elements are :
 * direction of bullets can be opposite and it's set on -1
 * speed of bullet
*/
public class BulletScript : MonoBehaviour {

    //Direzione contraria da destra e spostati -1
    [SerializeField]
    private float direction = 1;

    public float speed = 5;

	
	void Start () {
		
	}

    private void Update()
    {
        // Moves along local z at speed units per second; direction -1 reverses it.
        transform.Translate(0, 0, (speed * Time.deltaTime) * direction);
    }
}
