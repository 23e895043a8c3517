using UnityEngine;

public class BulletDestroyScript : MonoBehaviour {

    [SerializeField]
    private float timeDestroy = 5;

    //Invoca il distruggi dopo destroy sec
    void OnEnable()
    {
        // OnDisable cancels the pending call, so a reused bullet gets a fresh timer.
        Invoke("Destroy", timeDestroy);
    }
    //Distruggi l'obj mettendolo false
    void Destroy()
    {
        gameObject.SetActive(false);
    }
    void OnDisable()
    {
        CancelInvoke(); //se sono disattivato blocco invoke
        
    }
}
