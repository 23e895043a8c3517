/*
 * Plays the serialized fire clip once through the AudioSource on this object, which Start caches
 * before any call.
 */
using UnityEngine;

public class AudioFirePlayer : MonoBehaviour
{
    [SerializeField]
    AudioClip fireClip;

    private AudioSource myAudioSource;

 

    // Use this for initialization

    void Start()

    {

        myAudioSource = GetComponent<AudioSource>();

    }

 

    void AudioFirePlyr()
    {
        myAudioSource.PlayOneShot(fireClip);
    }

}
