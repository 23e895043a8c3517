using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts GameManager's level time down on this text as m:ss and warns in the last 10 seconds.
/// </summary>
public class TimeLeftScript : MonoBehaviour
{
    public static bool playAudioEndTime;

    private Text text;

    private AudioSource myAudio;

    void Start()
    {
        text = GetComponent<Text>();
        myAudio = GetComponent<AudioSource>();
        playAudioEndTime = true;
    }

    void Update()
    {
        GameManager.Seconds -= Time.deltaTime;

        // Borrowing a minute below zero seconds lets Minuts drop below 0 at time out, which
        // PlayerController watches for.
        if (GameManager.Seconds < 0)
        {
            GameManager.Minuts -= 1;
            GameManager.Seconds += 60;
        }

        text.text = GameManager.Minuts + ":" + ((int)GameManager.Seconds).ToString("00");

        if (GameManager.Minuts == 0 && GameManager.Seconds <= 10)
        {
            text.color = Color.red;

            // Played once; PlayerController sets the flag again at time out.
            if (playAudioEndTime)
            {
                myAudio.Play();
                playAudioEndTime = false;
            }
        }
    }
}
