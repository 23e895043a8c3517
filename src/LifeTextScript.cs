/*
 * Writes the lives count once at Start, padded to two digits: 2 becomes x02.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeTextScript : MonoBehaviour {

    private Text text;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
        text.text = string.Format("x{0}", GameManager.LifePlayer.ToString("00"));
    }
	
	
}
