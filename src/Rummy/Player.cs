/*
 * Drives one seat of the rummy table on screen: it holds the seated player's details and shows or
 * hides that seat's timers, dealer mark, toss card, labels, invite button and chip-cut panel,
 * mostly by setting a RectTransform scale to zero or one. StartTurnTimer, StartSecondaryTimer and
 * StartDeclareTimer each set _timerState before starting a countdown. The countdown coroutines
 * test that state on every one-second tick, so changing the state ends a loop at its next tick.
 * UserLeft and StandUpUser clear a seat by replacing _playerDetails with fresh defaults and hiding
 * its widgets. Toss card sprites come from ITLIONGC.GetSprite, which matches a sprite by its name.
 */
using BestHTTP.JSON;
using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class Player : MonoBehaviour
    {
        /// <summary>
        /// Every seat's Awake writes itself here, so Inst holds whichever Player instance ran Awake
        /// last, not a particular seat.
        /// </summary>
        public static Player Inst;
        [SerializeField]
        public PlayerDetails _playerDetails = new PlayerDetails();
        /// <summary>
        /// Sent to PlayerController.JointTableWithIndex when this seat's button is clicked.
        /// </summary>
        public int playerSitedWithIndex = 0;
        public SeatStatus _seatStatus;
        public bool isSitIndexProvided = false;
        public TimerState _timerState = TimerState.Stop;
        public GameObject Timer;
        public Image UserProfile;
        public GameObject UserChips;
        public GameObject UserName;
        public GameObject Dealer;
        public GameObject ChipsToCut;
        public GameObject SecondaryTimerParent;
        public GameObject SecondaryTotalTimer;
        public GameObject SecondaryRemainingTimer;
        public GameObject DropedView;
        public GameObject TossCard;
        public GameObject InviteBtn;
        public GameObject WinningAnim;

        /// <summary>
        /// Filled by ShowChipsToCut(JSONObject) from the "cutch", "ps" and "bv" fields of the
        /// message.
        /// </summary>
        internal double cutchipsToshow = 0, pointToshow = 0, bootValueToshow = 0;
        public GameObject sitHere;

        /// <summary>
        /// Shared countdown value: StartTurnTimer and StartSecondaryTimer seed it, and the
        /// secondary coroutines decrement it once per second and stop at zero.
        /// </summary>
        private int timerShowOnRemainingTime = 0;
        private int timerShowOnTotalTime = 0;
        private Coroutine secondaryTimerCoroutine;
        /// <summary>
        /// Handle to the running first-period countdown, kept so StartTurnTimer can stop the
        /// previous one before starting a new one.
        /// </summary>
        private IEnumerator UserTurnTimer;
        /// <summary>
        /// Extra gate for the join-back countdown loop; that loop exits as soon as this is false.
        /// </summary>
        internal bool isSecondSecondaryTimerRunning;

        private void OnEnable()
        {
            // HideTossCard is subscribed only while the seat is enabled and removed in OnDisable,
            // so a disabled seat does not react to ResetTossCard.
            CardManager.ResetTossCard += HideTossCard;
        }

        private void OnDisable()
        {
            CardManager.ResetTossCard -= HideTossCard;
        }

        private void Awake()
        {
            Inst = this;
            // Widgets are found by child name, and the secondary timer parts by child index (3 is
            // the total text, 2 the remaining text), so renaming or reordering the prefab's
            // children breaks these lookups.
            UserProfile = transform.Find("User_Seat").GetChild(0).gameObject.GetComponent<Image>();
            Timer = transform.Find("Timer").gameObject;
            UserChips = transform.Find("UserChips").gameObject;
            UserName = transform.Find("UserName").gameObject;
            DropedView = transform.Find("DropedView").gameObject;
            Dealer = transform.Find("Dealer").gameObject;
            SecondaryTimerParent = transform.Find("SecondTimer").gameObject;
            SecondaryTotalTimer = SecondaryTimerParent.transform.GetChild(3).gameObject;
            SecondaryRemainingTimer = SecondaryTimerParent.transform.GetChild(2).gameObject;
            TossCard = transform.Find("TossCard").gameObject;
            sitHere = DropedView.transform.Find("sitHere").gameObject;
            ChipsToCut = transform.Find("ChipsToCut").gameObject;
            InviteBtn = transform.Find("InviteBtn").gameObject;
        }

        internal void SetChipsIcon(bool isCashMode)
        {
            if (isCashMode)
            {
                UserChips.transform.GetChild(0).GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "ic_rs");
            }
            else
            {
                UserChips.transform.GetChild(0).GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "ic_rs");
            }
        }

        private void Start()
        {
            // Chips start hidden at zero scale until other code scales them up.
            UserChips.transform.localScale = Vector3.zero;
        }

        internal void StartDeclareTimer(float time)
        {
            // The state is set first, so the first-period and secondary loops, which require other
            // states, stop at their next tick.
            _timerState = TimerState.DeclareTimeRunning;
            Timer.GetComponent<RectTransform>().localScale = Vector3.one;
            SecondaryRemainingTimer.GetComponent<Text>().text = "0";
            Timer.GetComponent<Image>().color = Color.green;
            // The length comes from GameManager.UserDeclareTimer, and the ring is green as in the
            // normal turn.
            Timer.GetComponent<TimerAnim>().StartTimerAnim(time, GameManager.Inst.UserDeclareTimer);
        }

        internal void ResetTimerForNewPlaying(string uid)
        {
            _timerState = TimerState.Stop;
            Timer.GetComponent<RectTransform>().localScale = Vector3.zero;
            SecondaryTimerParent.GetComponent<RectTransform>().localScale = Vector3.zero;
            SecondaryTotalTimer.GetComponent<Text>().text = "";
            SecondaryRemainingTimer.GetComponent<Text>().text = "";
        }

        internal void ShowDealer(Vector3 scale)
        {
            Dealer.GetComponent<RectTransform>().localScale = scale;
        }

        internal void StartTurnTimer(int secondaryRemainingTimer, int secondaryTotalTimer, float TotalTimer)
        {
            // Updates the profile's MySecondayTimer without checking whose seat this is, unlike
            // the secondary coroutines, which copy only for the local user.
            _timerState = TimerState.Running;
            _playerDetails.userSecondaryTimer = secondaryTotalTimer;
            GameManager.Inst._userProfile.MySecondayTimer = secondaryTotalTimer;
            timerShowOnRemainingTime = secondaryRemainingTimer;
            ShowSecondaryTimer();
            SecondaryTotalTimer.GetComponent<Text>().text = secondaryTotalTimer.ToString();
            Timer.GetComponent<RectTransform>().localScale = Vector3.one;
            Timer.GetComponent<Image>().color = Color.green;
            Timer.GetComponent<Image>().fillAmount = 1;
            Timer.GetComponent<TimerAnim>().StartTimerAnim(TotalTimer, GameManager.Inst.UserTurnTimer);
            // Stopping the stored handle first keeps a repeated call from running two first-period
            // countdowns on the same text.
            if (UserTurnTimer != null)
            {
                StopCoroutine(UserTurnTimer);
            }
            UserTurnTimer = ShowFirstTimerOnSecondaryTimer(TotalTimer);
            StartCoroutine(UserTurnTimer);
        }

        internal void StartSecondaryTimer(int secondaryRemainingTimer, int secondaryTotalTimer, string user)
        {
            // Red ring marks the secondary period; the state change also ends the first-period
            // countdown loop on its next tick.
            _timerState = TimerState.SecondryTimerRunning;
            SecondaryTotalTimer.GetComponent<Text>().text = secondaryTotalTimer.ToString();
            GameManager.Inst._userProfile.MySecondayTimer = secondaryTotalTimer;
            SecondaryRemainingTimer.GetComponent<Text>().text = secondaryRemainingTimer.ToString();
            _playerDetails.userSecondaryTimer = secondaryTotalTimer;
            timerShowOnRemainingTime = secondaryRemainingTimer;
            Timer.GetComponent<RectTransform>().localScale = Vector3.one;
            Timer.GetComponent<Image>().color = Color.red;
            Timer.GetComponent<TimerAnim>().StartTimerAnim(float.Parse(secondaryRemainingTimer.ToString()), 60);
            SecondaryTimerParent.GetComponent<RectTransform>().localScale = Vector3.one;
            // Stops every coroutine on this seat, including the first-period countdown, before the
            // secondary countdown starts.
            StopAllCoroutines();
            secondaryTimerCoroutine = StartCoroutine(StartSecondaryTimerAnim(secondaryRemainingTimer));
        }

        private IEnumerator StartSecondaryTimerAnim(int remainingTime)
        {
            // Overwrites the total that StartSecondaryTimer just stored with the remaining time,
            // so both texts count down together: with 20 remaining, the first tick writes 19 to
            // both, and the loop ends after 20 ticks with both showing 0.
            _playerDetails.userSecondaryTimer = remainingTime;
            while (timerShowOnRemainingTime > 0 && _timerState.Equals(TimerState.SecondryTimerRunning))
            {
                _playerDetails.userSecondaryTimer--;
                timerShowOnRemainingTime--;
                // Only the local player's seat copies its count into the shared profile.
                if (_playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                {
                    GameManager.Inst._userProfile.MySecondayTimer = _playerDetails.userSecondaryTimer;
                }


                SecondaryTotalTimer.GetComponent<Text>().text = _playerDetails.userSecondaryTimer.ToString();
                SecondaryRemainingTimer.GetComponent<Text>().text = timerShowOnRemainingTime.ToString();
                
                // The wait comes after the update, so each displayed value stays for one second.
                yield return new WaitForSeconds(1);
            }
        }

        /// <summary>
        /// Does not set _timerState or isSecondSecondaryTimerRunning; the caller must have set
        /// SecondryTimerRunning and the flag to true, or the loop below exits without a tick.
        /// </summary>
        internal void StartClockOfSecondaryTimerOnJoinBack(int secondaryRemainingTimer)
        {
            StopAllCoroutines();
            StartCoroutine(StartSecondaryTimerAnimOnJoinBack(secondaryRemainingTimer));
        }

        private IEnumerator StartSecondaryTimerAnimOnJoinBack(int remainingTime)
        {
            _playerDetails.userSecondaryTimer = remainingTime;
            // Seeds both counters with the same value, so the total and remaining texts show the
            // same number each tick.
            timerShowOnRemainingTime = remainingTime;
            while (timerShowOnRemainingTime > 0 && _timerState.Equals(TimerState.SecondryTimerRunning) && isSecondSecondaryTimerRunning)
            {
                _playerDetails.userSecondaryTimer--;
                timerShowOnRemainingTime--;
                if (_playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                {
                    GameManager.Inst._userProfile.MySecondayTimer = _playerDetails.userSecondaryTimer;
                }

                Debug.LogError("<Color=yellow> in the Counter Minus_playerDetails.userSecondaryTimer--=====>" + _playerDetails.userSecondaryTimer + "   >>>>this NAme>>>>>></Color>" + this.name);

                SecondaryTotalTimer.GetComponent<Text>().text = _playerDetails.userSecondaryTimer.ToString();
                SecondaryRemainingTimer.GetComponent<Text>().text = timerShowOnRemainingTime.ToString();
                yield return new WaitForSeconds(1);
            }
        }

        private IEnumerator ShowFirstTimerOnSecondaryTimer(float timer)
        {
            // Total text keeps the secondary total stored by StartTurnTimer; the remaining text
            // counts the first period down instead.
            SecondaryTotalTimer.GetComponent<Text>().text = _playerDetails.userSecondaryTimer.ToString();

            // Shows whole seconds from the start value down to 1: a start of 30 writes 30, 29 and
            // so on, and the loop ends once timer reaches 0 or the state leaves Running.
            while (timer > 0 && _timerState.Equals(TimerState.Running))
            {
                SecondaryRemainingTimer.GetComponent<Text>().text = timer.ToString();
                timer--;
                yield return new WaitForSeconds(1);
            }
        }

        private IEnumerator ShowDeclareTimerOnSecondaryTimer(float timer)
        {
            SecondaryTotalTimer.GetComponent<Text>().text = timer.ToString();
            SecondaryRemainingTimer.GetComponent<Text>().text = "0";
            // Runs only while the state stays DeclareTimeRunning, showing the seconds left from
            // the start value down to 1.
            while (timer > 0 && _timerState.Equals(TimerState.DeclareTimeRunning))
            {
                SecondaryRemainingTimer.GetComponent<Text>().text = timer.ToString();
                timer--;
                yield return new WaitForSeconds(1);
            }
        }

        private IEnumerator StartTimerAnim(float timer)
        {
            Timer.GetComponent<Image>().fillAmount = 1;

            // Empties the ring in equal steps once a second: with timer = 30 each tick takes 1/30
            // of the fill, so it reaches zero after about 30 ticks. Because timer is a float, 1 /
            // timer is not an integer division.
            while (Timer.GetComponent<Image>().fillAmount > 0 && _timerState.Equals(TimerState.Running))
            {
                Timer.GetComponent<Image>().fillAmount -= 1 / timer;
                yield return new WaitForSeconds(1);
            }
        }

        private IEnumerator StartTimerAnimForDeclare(float timer)
        {
            Timer.GetComponent<Image>().fillAmount = 1;

            // Same stepped fill as StartTimerAnim, but it continues only in DeclareTimeRunning.
            while (Timer.GetComponent<Image>().fillAmount > 0 && _timerState.Equals(TimerState.DeclareTimeRunning))
            {
                Timer.GetComponent<Image>().fillAmount -= 1 / timer;
                yield return new WaitForSeconds(1);
            }
        }

        private IEnumerator StartTimerForSecondary(float timer)
        {
            Timer.GetComponent<Image>().fillAmount = 1;

            // Same stepped fill, but it continues only in SecondryTimerRunning.
            while (Timer.GetComponent<Image>().fillAmount > 0 && _timerState.Equals(TimerState.SecondryTimerRunning))
            {
                Timer.GetComponent<Image>().fillAmount -= 1 / timer;
                yield return new WaitForSeconds(1);
            }
        }

        private void StopAndHideSecondaryTimer(string uid)
        {
            SecondaryTimerParent.GetComponent<RectTransform>().localScale = Vector3.zero;
            SecondaryTotalTimer.GetComponent<Text>().text = "";
            SecondaryRemainingTimer.GetComponent<Text>().text = "";
        }

        internal void ShowSecondaryTimer()
        {
            SecondaryTimerParent.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        internal void StopAndHideTimer()
        {
            // Fill is reset to full so the ring starts whole the next time it is shown, and
            // Timer_flag on TimerAnim is cleared before the ring is hidden.
            Timer.GetComponent<Image>().fillAmount = 1;
            Timer.GetComponent<TimerAnim>().Timer_flag = false;
            Timer.GetComponent<RectTransform>().localScale = Vector3.zero;
        }

        internal void StopFirstTurnTimer()
        {
            _timerState = TimerState.Stop;
            StopAndHideTimer();
        }

        public void SetprofileImg()
        {
            Debug.LogError(_playerDetails.profilePicture);

            // Loads by name from the Resources folder; if no sprite has that name, Resources.Load
            // returns null and the seat shows no picture.
            UserProfile.sprite = Resources.Load<Sprite>("LudoAvatarIcons/" + _playerDetails.profilePicture);
        } 

        internal void ResetTimer()
        {
            // Puts the secondary texts back to 60 and 0 while the timer itself is hidden.
            SecondaryTotalTimer.GetComponent<Text>().text = "60";
            SecondaryRemainingTimer.GetComponent<Text>().text = "0";
            _timerState = TimerState.Stop;
            StopAndHideTimer();
        }

        internal void StopSecondaryTimer(string uid)
        {
            // Setting the state to Stop ends any countdown loop that checks the state, at its next
            // one-second tick.
            _timerState = TimerState.Stop;
            StopAndHideSecondaryTimer(uid);
            StopCoroutine("ShowFirstTimerOnSecondaryTimer");
            StopCoroutine("StartSecondaryTimerAnim");
        }

        private void HideTimer()
        {
            print("in the Hide timer>>>>>>>" + this.name);

            Timer.GetComponent<RectTransform>().localScale = Vector3.zero;
        }

        internal void UserLeft(string resonForLeave, string tableStatus)
        {
            // Seat status becomes Empty first, because SetInviteBtn below shows the invite button
            // only for an empty seat.
            _seatStatus = SeatStatus.Empty;
            _timerState = TimerState.Stop;
            // A fresh PlayerDetails clears the id, name and counts, so later ticks compare against
            // an empty user id.
            _playerDetails = new PlayerDetails();
            ResetTimer();
            ShowDealer(Vector3.zero);
            UserChips.GetComponent<Text>().text = "";
            UserName.GetComponent<Text>().text = "";
            // If the local user is standing, a freed seat offers SIT HERE. Otherwise the label
            // depends on why the player left and on the game mode.
            if (PlayerController.Inst._userStatus.Equals(UserStatus.StandUp))
            {
                sitHere.gameObject.SetActive(true);
                ShowSitHereLable(Vector3.one);
                StartSitHereAnim();
            }
            else
            {
                Debug.LogError("<Color=yellow>ResonForLeave>>>>>></Color>" + resonForLeave);
                
                // A lost pool shows Eliminated except in a new game. In a play-with-friend new
                // game, the seat offers the invite button instead.
                if (resonForLeave.Equals("lostPool"))
                {
                    if (!PlayerController.Inst.newGameTypeString.Equals("newgame"))
                    {
                        sitHere.gameObject.SetActive(false);
                        ShowDropViewLable(Vector3.one, "Eliminated");
                    }

                    if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND) && PlayerController.Inst.newGameTypeString.Equals("newgame"))
                    {
                        SetInviteBtn();
                    }
                }
                else
                {
                    sitHere.gameObject.SetActive(false);
                    Debug.LogError("<Color=cyan> When Leave Game Game mode 1111111>>>>>>>>> </Color>" + GlobalClass.Inst.gameMode);
                    if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND))
                    {
                        Debug.LogError("<Color=cyan> When Leave Game   tableStatus 222222>>>>>>>>> </Color>" + tableStatus);
                        // In play-with-friend mode, a table with no status or only a round timer
                        // running reopens the seat for invites; any other table status marks the
                        // seat LEFT.
                        if (tableStatus == "" || tableStatus == "RoundTimerStarted")
                        {
                            SetInviteBtn();
                        }
                        else
                        {
                            ShowDropViewLable(Vector3.one, "LEFT");
                        }
                    }
                    else
                    {
                        ShowDropViewLable(Vector3.one, "LEFT");
                    }
                }
            }

            SecondaryTimerParent.GetComponent<RectTransform>().localScale = Vector3.zero;
            SecondaryTotalTimer.GetComponent<Text>().text = "";
            SecondaryRemainingTimer.GetComponent<Text>().text = "";
            ShowChipsIcon(Vector3.zero);
        }

        internal void StandUpUser()
        {
            _seatStatus = SeatStatus.Empty;
            _timerState = TimerState.Stop;
            _playerDetails = new PlayerDetails();
            ResetTimer();
            UserChips.GetComponent<Text>().text = "";
            UserName.GetComponent<Text>().text = "";
            SecondaryTimerParent.GetComponent<RectTransform>().localScale = Vector3.zero;
            SecondaryTotalTimer.GetComponent<Text>().text = "";
            SecondaryRemainingTimer.GetComponent<Text>().text = "";
            ShowChipsIcon(Vector3.zero);
            Debug.Log("<color><<<<<<<<<<<<<<<<0000>>>>>>>>>>>>>>>>>>>></color>");
            // Hides the drop view and clears its label, so a stood-up seat shows neither LEFT nor
            // Eliminated.
            ShowDropViewLable(Vector3.zero, "");


            ShowDealer(Vector3.zero);
            ShowSitHereLable(Vector3.zero);
            ShowChipsIcon(Vector3.zero);
        }

        internal void ShowSitHereLable(Vector3 scale)
        {
            // Logs the label text before it is replaced with SIT HERE.
            Debug.LogError("in the sit Here Lable open>>>>>>>>" + DropedView.transform.GetChild(0).GetComponent<Text>().text);
            ShowDropViewLable(scale, "SIT HERE");
            // Child 1 of the drop view scales with the label; child 0 holds the label text.
            DropedView.transform.GetChild(1).GetComponent<RectTransform>().localScale = scale;
        }
        internal void StartSitHereAnim()
        {
            sitHere.gameObject.SetActive(true);
        }

        internal void ResetSitHere()
        {
            sitHere.gameObject.SetActive(false);
        }


        internal void ShowChipsIcon(Vector3 scale)
        {
            // Only these four rummy types change the chip icon; other types leave its scale as it
            // was.
            if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY || GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY || GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY || GlobalClass.Inst.typeOfRummy == TypeOfRummy.CLASSIC)
            {
                UserChips.transform.GetChild(0).GetComponent<RectTransform>().localScale = scale;
            }
        }

        internal void ShowDropViewLable(Vector3 scale, string LableName)
        {
            DropedView.GetComponent<RectTransform>().localScale = scale;
            DropedView.transform.GetChild(0).GetComponent<Text>().text = LableName;
           
        }

        internal void ShowUserTagForNewRoundPool(Vector3 scale)
        {
            Debug.LogError("<Color=yellow>Lbale Txt>>>>>>>></Color>" + DropedView.transform.GetChild(0).GetComponent<Text>().text);
            // Exact text match on the labels written by UserLeft: a seat marked Eliminated or LEFT
            // keeps its drop view as it was when a new pool round starts. Changing those label
            // strings requires changing these checks too.
            if(DropedView.transform.GetChild(0).GetComponent<Text>().text != "Eliminated"
                && DropedView.transform.GetChild(0).GetComponent<Text>().text != "LEFT")
            {
                DropedView.GetComponent<RectTransform>().localScale = scale;
            }
            
        }

        public void OnClickButtonAction()
        {
            PlayerController.Inst.JointTableWithIndex(playerSitedWithIndex);
        }

        internal void ShowMyTossCard(string cardName)
        {
            // Keeps only the first two dash-separated parts, so a name like A-B-C looks up the
            // sprite A-B. A name with no dash throws IndexOutOfRangeException.
            string[] cards = cardName.Split('-');
            string TossCardName = cards[0] + "-" + cards[1];
            TossCard.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(TossCardName);
            ShowTossCard(Vector3.one);
        }

        internal void ShowTossCard(Vector3 scale)
        {
            TossCard.GetComponent<RectTransform>().localScale = scale;
        }

        private void HideTossCard(Vector3 scale)
        {
            TossCard.GetComponent<RectTransform>().localScale = scale;
        }

        internal void SetInviteBtn()
        {
            Debug.LogError("<Color=red>SeatStatus When Set Invite Button>>>>></Color>" + (_seatStatus ).ToString()+"   Name>>>>>> "+ this.name);

            // The button appears only on an empty seat; an occupied seat leaves its scale
            // unchanged.
            if (_seatStatus.Equals(SeatStatus.Empty))
            {
                ShowInviteBtn(Vector3.one);
            }
        }

        internal void ShowInviteBtn(Vector3 scale)
        {
            InviteBtn.GetComponent<RectTransform>().localScale = scale;
        }

        internal void ShowChipsToCut(JSONObject data)
        {
            // Logs the previous amount, before it is overwritten below.
            Debug.LogError("Player::" + gameObject.name + " cutchipsToshow:" + cutchipsToshow);

            // Each field is converted to text and stripped of the configured trim characters, then
            // parsed with the invariant culture, so the decimal separator must be a dot. A value
            // that fails to parse throws, leaving any fields parsed before it already updated.
            cutchipsToshow = double.Parse(data.GetField("cutch").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
            pointToshow = double.Parse(data.GetField("ps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
            bootValueToshow = double.Parse(data.GetField("bv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);

            // The total and point-times-chips parts start hidden; only the panel background is
            // shown by the call below.
            ChipsToCut.transform.Find("Bg").transform.Find("totalchips").localScale = Vector3.zero;
            ChipsToCut.transform.Find("Bg").transform.Find("pointXchips").localScale = Vector3.zero;

            ShowChipsToCut(Vector3.one);
        }

        internal void ShowChipsToCut(Vector3 scale)
        {
            if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND) || GlobalClass.Inst.gameMode.Equals(GameMode.CASH))
                ChipsToCut.transform.Find("Bg").GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("Cash_Win_Icon");
            else
                ChipsToCut.transform.Find("Bg").GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("Cash_Win_Icon");

            // The scale decides visibility; the sprite is set in both cases before it.
            ChipsToCut.GetComponent<RectTransform>().localScale = scale;
        }

        internal void RemoveWinningAnim()
        {
            // After Destroy, Unity's null comparison reports the object as null, so a second call
            // skips it.
            if (WinningAnim != null)
                Destroy(WinningAnim);
        }
    }

    /// <summary>
    /// Plain data for one seat. UserLeft and StandUpUser replace it wholesale to clear a seat.
    /// </summary>
    public class PlayerDetails
    {
        public int seatIndex;
        public string userId;
        public string userName;
        public string profilePicture;
        public string userStatus = "";
        public double userChips = 0;
        public double userCash = 0;
        public double userPoint = 0;
        /// <summary>
        /// Seconds left in the secondary period; the countdown coroutines decrement it and mirror
        /// it into the secondary total text.
        /// </summary>
        public int userSecondaryTimer = 0;

        public PlayerDetails()
        {
            // A new instance has seatIndex -1, empty strings instead of nulls, and zero counts, so
            // string comparisons such as the userId check in the countdown loops work on a cleared
            // seat.
            seatIndex = -1;
            userId = "";
            userName = "";
            profilePicture = "";
            userChips = 0;
            userCash = 0;
            userSecondaryTimer = 0;
            userStatus = "";
            userPoint = 0;
        }
    }
}
