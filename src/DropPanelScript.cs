/*
 * Keeps a static instance of a panel of drop icons. The first instance hides three icons in Awake,
 * and LostImageDrop turns off the highest-index icon still enabled, logging when none are left.
 */
using System.Linq;

using UnityEngine;

using UnityEngine.UI;

 

public class DropPanelScript : MonoBehaviour

{
    public Image[] imageDrop;

    public static DropPanelScript instance;

    public int NumOfImage { get { return imageDrop.Count(v => v.enabled); } }

 

    void Awake()

    {

        // Later instances stop here, leaving the first as instance.
        if (instance != null)

            return;

        instance = this;

        imageDrop[0].enabled = false;

        imageDrop[1].enabled = false;

        imageDrop[2].enabled = false;

    }

 

    public void LostImageDrop()

    {

        if (NumOfImage > 0)

        {

            imageDrop.Last(v => v.enabled).enabled = false;
        }

        else

            Debug.Log("Fine");



    }

}
