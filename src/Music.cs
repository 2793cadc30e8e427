/*
 * Keeps a music player alive across scene loads and starts or stops its AudioSource on request.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    AudioSource _audioSource;

    void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);
        _audioSource = GetComponent<AudioSource>();
    }

    public void PlayMusic()
    {
        // Returns early while the track is playing, so a call from a newly loaded scene does not
        // restart it.
        if (_audioSource.isPlaying) return;
        _audioSource.Play();
    }

    public void StopMusic()
    {
        _audioSource.Stop();
    }
}
