/*
 * Keeps the camera at a fixed offset from the player, reapplied every frame in LateUpdate.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player;
    [SerializeField] Vector3 offset;
    
    void Start()
    {
        // Overwrites any offset set in the inspector.
        offset = new Vector3(0, 3, -12.85f);
    }

    private void LateUpdate()
    {
        transform.position = player.transform.position + offset;

    }
}
