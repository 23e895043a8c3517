/*
 * Fades a full-screen image between clear and black: only the alpha changes, taken from curve on a
 * timer that moves one unit per second of scaled time. Start fades in, and FadeTo fades out and
 * then loads the scene at that build index. FadeToBlack and FadeToTransparent run the same fades
 * without loading.
 */
using System.Collections;

using UnityEngine;

using UnityEngine.SceneManagement;

using UnityEngine.UI;

 

public class SceneFader : MonoBehaviour

{

    public Image img;

    public AnimationCurve curve;

   

    IEnumerator FadeIn()

    {

        float t = 1f;

        while (t > 0f)

        {

            // Lasts about one second; with a time scale of 0, deltaTime is 0, so a fade stalls
            // while paused.
            t -= Time.deltaTime;

            float alpha = curve.Evaluate(t);

            img.color = new Color(0f, 0f, 0f, alpha);

            yield return null;

        }

    }

 

    IEnumerator FadeOut(int scene)

    {

        float t = 0f;

        while (t < 1f)

        {

            t += Time.deltaTime;

            float alpha = curve.Evaluate(t);

            img.color = new Color(0f, 0f, 0f, alpha);

            yield return null;

        }

        // Loads only after the frame whose t has reached 1 or just passed it.
        SceneManager.LoadScene(scene);

    }

 

    void Start()

    {

        StartCoroutine(FadeIn());

    }

 

    public void FadeTo(int scene)

    {

        StartCoroutine(FadeOut(scene));

    }

 

    /// <summary>
    /// Like FadeOut without the load: from curve(0) to curve(1), ending black.
    /// </summary>
    IEnumerator FadeToBlackCo()

    {

        float t = 0f;

        while (t < 1f)

        {

            t += Time.deltaTime;

            float alpha = curve.Evaluate(t);

            img.color = new Color(0f, 0f, 0f, alpha);

            yield return null;

        }

    }

 

    IEnumerator FadeToTransparentCo()

    {

        // Runs the same fade as FadeIn; PlayerController starts it after a respawn.
        float t = 1f;

        while (t > 0f)

        {

            t -= Time.deltaTime;

            float alpha = curve.Evaluate(t);

            img.color = new Color(0f, 0f, 0f, alpha);

            yield return null;

        }

    }

 

    public void FadeToBlack()

    {

        StartCoroutine("FadeToBlackCo");

    }

 

    public void FadeToTransparent()

    {

        StartCoroutine("FadeToTransparentCo");

    }

}
