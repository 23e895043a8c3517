using UnityEngine;

public class BulletsPoolDestroy : MonoBehaviour{


    [SerializeField] private float tTk = 1f; //serialize it so it can be accessed thru the editor.


    [SerializeField]
    private void OnEnable(){ //OnEnable since it runs again each time the pooled object is re-activated with SetActive(true)
        Invoke("Destroy", tTk); //invoke destroy in {tTk} time
    }

    private void OnDisable(){ //it deactivates after it has been used
        // Drops a timer left from an earlier activation, which would otherwise switch the reused
        // bullet off early.
        CancelInvoke();  //cancel the pending Invoke
    }


    private void Destroy(){
        gameObject.SetActive(false);  //not using Destroy(gameObject) so the pool can reuse the object

    }

}
