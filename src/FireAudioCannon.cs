using UnityEngine;

public class FireAudioCannon : MonoBehaviour
{
    AudioSource myAudio;
    float fireTime = 1.8f;
    // Start is called before the first frame update
    void Start()
    {
        myAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
{
        // The check keeps it to one schedule: first sound 1.8 s after the first Update, then every
        // 1.8 s.
        if (!IsInvoking(nameof(PlayAudio)))
            InvokeRepeating(nameof(PlayAudio), fireTime, fireTime);
}
     private void PlayAudio()
    {
        myAudio.Play();
    }
}
