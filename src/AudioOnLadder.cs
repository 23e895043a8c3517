using UnityEngine;

public class AudioOnLadder : MonoBehaviour
{

    [SerializeField]
    AudioClip ladderClip;

    AudioSource myAudioSource;
    // Start is called before the first frame update
    void Start()
    {
        myAudioSource = GetComponent<AudioSource>();
    }


    /// <summary>
    /// Not called in this class; it has to be invoked by name, for example as an animation event.
    /// </summary>
    void AudioLaddder()
    {
        myAudioSource.PlayOneShot(ladderClip);
    }
}
