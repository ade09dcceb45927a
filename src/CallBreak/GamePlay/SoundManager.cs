/*
 * Plays one-shot game sounds through a single AudioSource chosen by SoundState, but only while the
 * game controller reports that sound is on. Each request sets the source's clip and restarts it,
 * so a new sound cuts off any clip still playing.
 */
using UnityEngine;

using CallBreak.SoundType;

namespace CallBreak.GamePlay
{
public class SoundManager : MonoBehaviour
{
    [SerializeField] AudioSource _audioSource;

    [SerializeField] AudioClip ButtonClick;
    [SerializeField] AudioClip ShowMyCards;
    [SerializeField] AudioClip HathComing;
    [SerializeField] AudioClip LastTenSecond;
    [SerializeField] AudioClip LoseSound;
    [SerializeField] AudioClip TurnOpponent;
    [SerializeField] AudioClip ThrowCard;
    [SerializeField] AudioClip UserTurn;
    [SerializeField] AudioClip BootCollection;
    [SerializeField] AudioClip Winner;


    public void PlayAudioClip(SoundState AudioName)
    {
        if (!GameController.Instance.IsSoundEnabled)
            return;
        // Requests for these four states return here, so those states never play a sound and are
        // never logged.
        if (AudioName == SoundState.LastTenSecond ||
           AudioName == SoundState.LoseSound||
            AudioName == SoundState.TurnOpponent||
            AudioName == SoundState.BootCollection)
        {
            return;
        }

        Debug.Log("Requesting to play " + AudioName.ToString());

        // States that are not listed fall through the switch without playing anything.
        switch (AudioName)
        {
            case SoundState.ButtonClick:
                PlaySound(ButtonClick); break;
            case SoundState.ShowMyCards:
                PlaySound(ShowMyCards);break;
            case SoundState.HathComing:
                PlaySound(HathComing);break;
            case SoundState.LastTenSecond:
                PlaySound(LastTenSecond);break;
            case SoundState.LoseSound:
                PlaySound(LoseSound); break;
            case SoundState.TurnOpponent:
                PlaySound(TurnOpponent); break;
            case SoundState.ThrowCard:
                PlaySound(ThrowCard); break;
            case SoundState.UserTurn:
                PlaySound(UserTurn); break;
            case SoundState.BootCollection:
                PlaySound(BootCollection); break;
            case SoundState.Winner:
                PlaySound(Winner); break;
        }
    }

    void PlaySound(AudioClip clip)
    {
        // Replacing the clip and calling Play restarts the one shared source, so sounds never
        // overlap.
        _audioSource.clip = clip;
        _audioSource.Play();
    }


}
}
