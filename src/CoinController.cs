using UnityEngine;
 

public class CoinController : MonoBehaviour
{
    [Range(0, 100)]
    [SerializeField]
    private float rotationSpeed = 100f;

 

 

    // Update is called once per frame

    void Update()
    {
        //we calculate degrees-per-frame that we want to rotate
        float rotation = rotationSpeed * Time.deltaTime;

        //rotates the game object around the up axis
        transform.Rotate(Vector3.up * rotation);

    }

}
