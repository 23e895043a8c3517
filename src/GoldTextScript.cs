using UnityEngine;
using UnityEngine.UI;

public class GoldTextScript : MonoBehaviour
{
    public Text scoreGoldText;

    // Update is called once per frame
    void Update()
    {
        // Rewritten every frame, so it follows GoldScore without any event.
        scoreGoldText.text = GameManager.GoldScore.ToString();
    }
}
