/*
 * Plays the game's sound effects: each public Play method plays one serialized clip once through
 * the shared audio source at full volume. The first instance to start becomes Instance, and later
 * copies destroy their object. Soldier collision sounds are throttled through canPlaySoldierAudio,
 * which a coroutine turns back on half a second after each play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    [SerializeField] private AudioClip towerClicked;
    [SerializeField] private AudioClip lineDrawn;
    [SerializeField] private AudioClip lineCut;
    [SerializeField] private AudioClip butttonClicked;
    [SerializeField] private AudioClip towerUpgrade;
    [SerializeField] private AudioClip soldierCollide;
    [SerializeField] private AudioClip towerClaim;
    [SerializeField] private AudioSource audioSource;

    private bool canPlaySoldierAudio;

    private void Start()
    {
        if(Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
        canPlaySoldierAudio = true;
    }

    public void PlayTowerClicked()
    {
        audioSource.PlayOneShot(towerClicked, 1.0f);
    }

    public void PlayLineDrawn()
    {
        audioSource.PlayOneShot(lineDrawn, 1f);
    }

    public void PlayLineCutAudio()
    {
        audioSource.PlayOneShot(lineCut, 1f);
    }

    public void PlayButtonClicked()
    {
        audioSource.PlayOneShot(butttonClicked, 1f);
    }

    public void PlayTowerUpgradeClip()
    {
        audioSource.PlayOneShot(towerUpgrade, 1.0f);
    }

    public void PlayTowerClaimAudio()
    {
        audioSource.PlayOneShot(towerClaim, 1.0f);
    }

    /// <summary>
    /// Collisions that arrive during the cooldown are dropped, not queued, so a burst of collisions
    /// gives at most one sound per half second.
    /// </summary>
    public void PlaySoldierCollideAudio()
    {
        if(canPlaySoldierAudio == true)
        {
            audioSource.PlayOneShot(soldierCollide, 1.0f);

            canPlaySoldierAudio = false;
            StartCoroutine(SoldierAudioDelay());
        }
    }

    IEnumerator SoldierAudioDelay()
    {
        yield return new WaitForSeconds(0.5f);
        canPlaySoldierAudio = true;
    }
}
