/*
 * Shows a smoothed frame time and frame rate as an on-screen label.
 */
using UnityEngine;



public class Fps : MonoBehaviour {

    float deltaTime;
    // Update is called once per frame
    void Update()
    {
        // This is a running average that moves 10% toward each frame's unscaled time, so timeScale
        // has no effect. For example, 0.02 with a 0.03 frame gives 0.021.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }
    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(500, 200, w, (h * 2) / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = (h * 2) / 50;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
