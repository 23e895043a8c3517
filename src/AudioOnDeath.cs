/*
 * Plays the death clip once through this object's AudioSource, which Start caches before it can be
 * used.
 */
using UnityEngine;

public class AudioOnDeath : MonoBehaviour

{
    [SerializeField]
    AudioClip deathClip;

    private AudioSource myAudioSource;

 

    // Use this for initialization

    void Start()

    {

        myAudioSource = GetComponent<AudioSource>();

    }

 

    void AudioDeath()
    {
        myAudioSource.PlayOneShot(deathClip);
    }

}
