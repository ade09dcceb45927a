/*
 * Plays one-shot effects through this object's AudioSource when SOUND is 1. Every frame it also
 * enables or disables the parent's AudioSource to follow MUSIC.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    private AudioSource ThisAudio;
    public static SoundManager Inst;
    public AudioSource tikTikSound;

    private void Awake()
    {
        MakeInstance();
    }

    void Start()
    {
        ThisAudio = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("MUSIC") == 1)
        {
            transform.parent.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            transform.parent.GetComponent<AudioSource>().enabled = false;
        }
    }

    void MakeInstance()
    {
        // Keeps the first instance; any later copy destroys its own GameObject.
        if (Inst == null) Inst = this;
        else Destroy(gameObject);
    }

    public void PlaySound(AudioClip clip)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so effects stay silent until SOUND is
        // stored as 1; each call replaces the clip.
        if (PlayerPrefs.GetInt("SOUND") == 1)
        {
            ThisAudio.clip = clip;
            ThisAudio.Play();
        }
    }

    public void TIkTIkSoundPlay()
    {
        tikTikSound.Play();
    }
}
