/*
 * Plays the game's sound effects through one AudioSource per effect, each paired with a clip
 * assigned in the Inspector. Every public method checks SoundOnOffCheck first, and only the value
 * 1 plays anything. Most methods then assign their clip to their source and call Play, which
 * restarts that source from the beginning. BgSound also stops the background source when sound is
 * off. Awake keeps the first instance in Inst and destroys any later object carrying this
 * component.
 */
using UnityEngine;

public class RummySoundManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; callers such as the calendar use it to play the button
    /// click.
    /// </summary>
    public static RummySoundManager Inst;

    /// <summary>
    /// Each effect has its own source, so different effects can overlap, while a repeated call to
    /// the same effect restarts it.
    /// </summary>
    [Header("AudioSource")]
    public AudioSource asbackGroundSound;
    public AudioSource asBtnSoundSource;
    public AudioSource asNotificationSoundSource;
    public AudioSource asAnotherUserTurnSource;
    public AudioSource asCard_DiscardSource;
    public AudioSource asCard_DistributionSource;
    public AudioSource asCard_PickSource;
    public AudioSource asClockTicking5SecsLeftSource;
    public AudioSource asCoinDepositonWinningSource;
    public AudioSource asCoinsCollectInDealORPoolSource;
    public AudioSource asDealPoolRummyWinnerSource;
    public AudioSource asDeclareSource;
    public AudioSource asDropSource;
    public AudioSource asPopupOpenSource;
    public AudioSource asSpinnerSource;
    public AudioSource asUsers_TurnSource;
    public AudioSource asWinnerSource;

    /// <summary>
    /// Clips are copied onto the matching source when played; the header labels only group the
    /// fields in the Inspector.
    /// </summary>
    [Header("backGroundSoundClip AudioClip")]
    public AudioClip backGroundSoundClip;

    [Header("BtnSoundClip AudioClip")]
    public AudioClip BtnSoundClip;

    [Header("NotificationSoundClip AudioClip")]
    public AudioClip NotificationSoundClip;

    [Header("AnotherUserTurnClip AudioClip")]
    public AudioClip AnotherUserTurnClip;

    [Header("Card_DiscardClip AudioClip")]
    public AudioClip Card_DiscardClip;


    [Header("Card_DiscardClip AudioClip")]
    public AudioClip Card_DistributionClip;

    [Header("Card_PickClip AudioClip")]
    public AudioClip Card_PickClip;

    [Header("Card_PickClip AudioClip")]
    public AudioClip CoinDepositonWinningClip;

    [Header("CoinsCollectInDealORPoolClip AudioClip")]
    public AudioClip CoinsCollectInDealORPoolClip;

    [Header("DealPoolRummyWinnerClip AudioClip")]
    public AudioClip DealPoolRummyWinnerClip;

    [Header("Declare AudioClip")]
    public AudioClip DeclareClip;

    [Header("Drop AudioClip")]
    public AudioClip DropClip;


    [Header("PopupOpenClip AudioClip")]
    public AudioClip PopupOpenClip;

    [Header("SpinnerClip AudioClip")]
    public AudioClip SpinnerClip;

    [Header("SpinnerClip AudioClip")]
    public AudioClip Users_TurnClip;

    [Header("Winner AudioClip")]
    public AudioClip WinnerClip;

    /// <summary>
    /// 1 means sound on. Any other value, including the default 0, silences every effect and makes
    /// BgSound stop the background track.
    /// </summary>
    [Header("SoundOnOffCheck Variable")]
    public int SoundOnOffCheck;

    private void Awake()
    {
        if (Inst == null)
        {
            Inst = this;
        }
        else
        {
            // Destroys the whole duplicate GameObject, not just this component, so any other
            // components on it are removed as well.
            DestroyObject(transform.gameObject);
        }

    }

    /// <summary>
    /// Call this again after changing SoundOnOffCheck to start or stop the background track.
    /// </summary>
    public void BgSound()
    {
        if (SoundOnOffCheck == 1)
        {
            //Code for when Toggle set 1
            asbackGroundSound.clip = backGroundSoundClip;
            // playOnAwake only affects later enabling of the source. loop is set after Play but
            // still applies to the running playback, so the track repeats.
            asbackGroundSound.playOnAwake = true;
            asbackGroundSound.Play();
            asbackGroundSound.loop = true;
        }
        else
        {
            //Code for when Toggle set 0
            asbackGroundSound.Stop();
        }
    }
    public void OnClickBtnSound()
    {
        if (SoundOnOffCheck == 1)
        {
            asBtnSoundSource.clip = BtnSoundClip;
            asBtnSoundSource.Play();
        }
    }

    public void OnNotificationSound()
    {
        if (SoundOnOffCheck == 1)
        {
            asNotificationSoundSource.clip = NotificationSoundClip;
            asNotificationSoundSource.Play();
        }
    }

    public void OnAnotherUserTurnSound()
    {
        if (SoundOnOffCheck == 1)
        {
            asAnotherUserTurnSource.clip = AnotherUserTurnClip;
            asAnotherUserTurnSource.Play();
        }
    }

    public void OnCard_DiscardSound()
    {
        if (SoundOnOffCheck == 1)
        {
            asCard_DiscardSource.clip = Card_DiscardClip;
            asCard_DiscardSource.Play();
        }
    }

    public void OnCard_DistributionSound()
    {
        if (SoundOnOffCheck == 1)
        {
            asCard_DistributionSource.clip = Card_DistributionClip;
            // The clip is started once as a one-shot and again as the source's own clip, so two
            // copies play overlapped.
            asCard_DistributionSource.PlayOneShot(Card_DistributionClip);
            asCard_DistributionSource.Play();
        }
    }

    public void OnCard_PickSource()
    {
        if (SoundOnOffCheck == 1)
        {
            asCard_PickSource.clip = Card_PickClip;
            asCard_PickSource.Play();
        }
    }

    public void OnClockTicking5SecsLeftSource()
    {
        if (SoundOnOffCheck == 1)
        {
            // No clip is assigned here, so this plays whatever clip the source already holds.
            asClockTicking5SecsLeftSource.Play();
        }
    }

    public void OnCoinDepositonWinning()
    {
        if (SoundOnOffCheck == 1)
        {
            asCoinDepositonWinningSource.clip = CoinDepositonWinningClip;
            asCoinDepositonWinningSource.Play();
        }
    }

    public void OnCoinsCollectInDealORPool()
    {
        if (SoundOnOffCheck == 1)
        {
            asCoinsCollectInDealORPoolSource.clip = CoinsCollectInDealORPoolClip;
            asCoinsCollectInDealORPoolSource.Play();
        }
    }


    public void OnDealPoolRummyWinner()
    {
        if (SoundOnOffCheck == 1)
        {
            asDealPoolRummyWinnerSource.clip = DealPoolRummyWinnerClip;
            asDealPoolRummyWinnerSource.Play();
        }
    }


    public void OnDeclare()
    {
        if (SoundOnOffCheck == 1)
        {
            asDeclareSource.clip = DeclareClip;
            asDeclareSource.Play();
        }
    }

    public void OnDrop()
    {
        if (SoundOnOffCheck == 1)
        {
            asDropSource.clip = DropClip;
            asDropSource.Play();
        }
    }



    public void OnPopUpOpen()
    {
        if (SoundOnOffCheck == 1)
        {
            asPopupOpenSource.clip = PopupOpenClip;
            asPopupOpenSource.Play();
        }
    }

    public void OnSpinner()
    {
        if (SoundOnOffCheck == 1)
        {
            // Logs the call before playing; OnUsers_Turn and OnWinner do the same.
            print("OnSpinner");
            asSpinnerSource.clip = SpinnerClip;
            asSpinnerSource.Play();
        }
    }

    public void OnUsers_Turn()
    {
        if (SoundOnOffCheck == 1)
        {
            print("OnUsers_Turn");
            asUsers_TurnSource.clip = Users_TurnClip;
            asUsers_TurnSource.Play();
        }
    }

    public void OnWinner()
    {
        if (SoundOnOffCheck == 1)
        {
            print("OnWinner");
            asWinnerSource.clip = WinnerClip;
            asWinnerSource.Play();
        }
    }
}
