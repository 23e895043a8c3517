/*
 * Deactivates this object timeToKill seconds after each enable, and cancels that pending call if
 * it is disabled sooner.
 */
using UnityEngine;

public class EnemyBulletDestroy : MonoBehaviour
{
    [SerializeField] float timeToKill = 3f;

    private void OnEnable()
    {
        Invoke(nameof(Destroy), timeToKill);
    }

    private void Destroy()
    {
        gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        // Without this, a timer left over from an earlier enable could deactivate the re-enabled
        // object too soon.
        CancelInvoke();
    }
}
