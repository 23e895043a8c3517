/*
 * Shows a loading screen. Start begins an asynchronous load of the scene whose build index is in
 * LvlToload, with activation held back. Each frame maps the load progress onto both bars and both
 * text fields, until the scene is allowed to activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class LoadLv1 : MonoBehaviour
{
    public Image loadingBar;
    public Text percent;
    public Transform loadiningCircleBar, textIndicatorCircle;

    /// <summary>
    /// MainMenu.Level1 sets this before opening this scene.
    /// </summary>
    public static int LvlToload { get; set; }

    IEnumerator AsynchronousLoad()
    {
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(LvlToload);
        ao.allowSceneActivation = false;

        while(!ao.isDone)
        {
            // Held-back loads report progress up to 0.9, so dividing by 0.9 maps it to 0–1. For
            // example, 0.45 shows 50%.
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            loadingBar.fillAmount = progress;

            loadiningCircleBar.GetComponent<Image>().fillAmount = progress;
            textIndicatorCircle.GetComponent<Text>().text = (progress * 100f).ToString("f0") + "%";

            percent.text = (progress * 100f).ToString("f0");
            // At 0.9 the load is ready. Allowing activation lets isDone become true and ends the
            // loop.
            if (ao.progress == 0.9f)
            {
                textIndicatorCircle.GetComponent<Text>().text = "DONE!";
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }


    void Start()
    {
        loadingBar.fillAmount = 0f ;
        StartCoroutine(AsynchronousLoad());
    }
}
