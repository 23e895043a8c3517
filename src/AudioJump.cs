using UnityEngine;

public class AudioJump : MonoBehaviour
{
    [SerializeField]
    AudioClip jumpClip;

    AudioSource myAudioSource;
    // Start is called before the first frame update
    void Start()
    {
        myAudioSource = GetComponent<AudioSource>();
    }


    /// <summary>
    /// Not called in this class; it has to be invoked by name, for example as an animation event.
    /// </summary>
    void AudioOnJump()
    {
        myAudioSource.PlayOneShot(jumpClip);

    }
      
    




}
