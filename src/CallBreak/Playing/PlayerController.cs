/*
 * Drives one seat at the card table: it runs that seat's turn timer and decides which of its cards
 * may be played. StartPlayerTurn shows the timer ring and the particle object and starts a
 * countdown coroutine. The coroutine's handle is kept so that HideTimer, raised through
 * GameController's static HideTimer event, can stop it and kill its tweens. CheckAndEnableCards
 * compares the hand in CardsforPlayer with BoardController's CardsInBoard and GameController's
 * hukam type. It enables an allowed subset and falls back to the whole hand when nothing
 * qualifies. The remaining methods update the bid label, animate a boot coin and turn card input
 * on or off.
 */
using CallBreak.CardHouse;
using CallBreak.GamePlay;
using CallBreak.Socket;
using CallBreak.States;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CallBreak.Playing
{
    public class PlayerController : MonoBehaviour
    {
        [SerializeField] internal PlayerPositionAndRotationInfo PlayerPositionAndRotationInfo;
        public SetMessageData messageData;
        public ImageLoader ImageLoader;
        public TextMeshProUGUI userName;
        public TextMeshProUGUI bidScore;
        public TextMeshProUGUI score;
        /// <summary>
        /// Compared with GameController's ThisPlayer.PlayerIndex in StartCountDown to tell the
        /// local seat from the others.
        /// </summary>
        public int PlayerIndex;
        public string _id;
        /// <summary>
        /// Handle of the last started countdown, kept so HideTimer can stop that exact coroutine.
        /// </summary>
        private Coroutine TimerCoroutine;
        /// <summary>
        /// The bid this seat chose; SetBidText shows it after the slash.
        /// </summary>
        internal int SelectedBid;
        public Image TimerTurnImage;
        public Image checkMarkImg;
        [SerializeField] private GameObject particleObj; 
        public GameObject dealerImg;
        /// <summary>
        /// The cards this seat holds; CheckAndEnableCards and the enable and disable helpers all
        /// work over this list.
        /// </summary>
        internal List<CardController> CardsforPlayer = new List<CardController>();
        /// <summary>
        /// Cards made playable by the latest CheckAndEnableCards call; that call replaces it with a
        /// new list each time.
        /// </summary>
        private List<CardController> EnabledCards = new List<CardController>();

        private void OnEnable()
        {
            // The subscription exists only while the seat is enabled; OnDisable and OnDestroy both
            // remove it, so the static event never calls a disabled or destroyed seat.
            GameController.HideTimer += HideTimer;
        }

        private void OnDisable()
        {
            GameController.HideTimer -= HideTimer;
        }

        private void OnDestroy()
        {
            GameController.HideTimer -= HideTimer;
        }

        internal void StartPlayerTurn()
        {
            TimerTurnImage.gameObject.SetActive(true);
            particleObj.SetActive(true);
            TimerCoroutine = StartCoroutine(StartCountDown());
        }

        private System.Collections.IEnumerator StartCountDown()
        {
            // Starts from the time already used in this turn, so a turn resumed part way continues
            // from there instead of from full.
            var tTime = GameController.Instance.CurrentTurnTime;
            var check = false;
            var audioPlayed = false;
            var IsredImg = false;
            // audioPlayed starts true for other seats and during bid selection, so the
            // last-ten-seconds sound plays only on the local player's own card turn.
            if(PlayerIndex != GameController.Instance.ThisPlayer.PlayerIndex || GameController.Instance.gameState == GameState.BID_SELECTION)
            {
                audioPlayed = true;
            }
            TimerTurnImage.color = GameController.Instance.greenColor;
            TimerTurnImage.fillAmount = 1f;
            // The fill runs only over the time left: with TimerTime 15 and CurrentTurnTime 5 it
            // goes from 1 to 0 in 10 seconds, ending together with the loop.
            TimerTurnImage.DOFillAmount(0, GameController.Instance.TimerTime - tTime);
            // The colour gradient runs over half of the full TimerTime, whatever time was already
            // used.
            TimerTurnImage.DOGradientColor(GameController.Instance.gradient, GameController.Instance.TimerTime / 2);
            while (tTime <= GameController.Instance.TimerTime)
            {
                if (!check && TimerTurnImage.fillAmount < 0.15f)
                {
                    check = true;
                }

                // This threshold is tested against a float that grows by deltaTime each frame.
                if (tTime >= 10f && !audioPlayed)
                {
                    audioPlayed = true;
                    GameController.Instance.PlaySound(SoundType.SoundState.LastTenSecond);
                }

                if (!IsredImg && TimerTurnImage.fillAmount < 0.35f)
                {
                    IsredImg = true;
                }
                tTime += Time.deltaTime;
                // The bid panel's countdown text is written during bid selection, or when the
                // rejoin data's table state string equals BID_ROUND_STARTED. With TimerTime 15 and
                // tTime 7.3, FloorToInt(7.7) shows 7 seconds.
                if (GameController.Instance.gameState == GameState.BID_SELECTION || EventManager.Instance.rejoin.data.roundTableData.tableState == GameState.BID_ROUND_STARTED.ToString())
                {
                    BidController.Instance.timerText.text = string.Format("Select your bid in {0} seconds", Mathf.FloorToInt(GameController.Instance.TimerTime - tTime));
                }
                yield return null;
            }
            // Reached only when the loop runs out of time; an early end goes through HideTimer
            // instead.
            TimerTurnImage.gameObject.SetActive(false);
        }

        /// <summary>
        /// Handler for GameController.HideTimer. It stops the countdown, kills every DOTween tween
        /// targeting the timer image so the fill and colour stop, hides the ring and particles, and
        /// resets the seat's scale to one.
        /// </summary>
        private void HideTimer()
        { 
            if (TimerCoroutine != null)
            {
                StopCoroutine(TimerCoroutine);
            }
            DG.Tweening.DOTween.Kill(TimerTurnImage);
            TimerTurnImage.gameObject.SetActive(false);
            particleObj.SetActive(false);
            transform.localScale = Vector3.one;
        }
        
        /// <summary>
        /// Plays the only card left; CheckAndEnableCards calls this when the hand holds exactly one
        /// card.
        /// </summary>
        private void ThrowUserlastCard()
        {
            CardsforPlayer[0].ThrowThisCard();
        }

        /// <summary>
        /// Enables the cards in this hand that may be played against the requested CardType and
        /// disables the rest. Matching cards come first, limited to ones above the board's highest
        /// matching card when the hand has one and no hukam is on the board. Next come hukam cards,
        /// limited to ones above the board's highest hukam when one is there. Last, the whole hand
        /// is enabled.
        /// </summary>
        internal void CheckAndEnableCards(string CardType)
        {
			// Reset so cards enabled for an earlier request do not stay in the list.
			EnabledCards = new List<CardController>();
			EnabledCards.Clear();

            // A single remaining card is played at once, with no enabling step.
            if (CardsforPlayer.Count == 1)
            {
                ThrowUserlastCard();
                return;
            }
            Debug.Log("<color=red>CardType </color>"+CardType);
            // CardType "N" leaves the whole hand playable.
            if (CardType == "N")
            {
                EnableAllCards();
                return;
            }


            var enable_CardNo = 00;
            var highestCardNo = 00;
            // Stays empty when the board is empty, so HighestHukamCardInBoard is 0 and only the
            // type rules apply.
            List<CardController> hukamCard_INBOARD = new List<CardController>();
            // Type Card
            var listOfCardTypeByType = CardsforPlayer.Where(type => type.CardType == CardType);
            // Hukam Card
            var listOfcardTypeByHukam = CardsforPlayer.Where(ctype => ctype.CardType == GameController.Instance.hukam).ToList();

            
            // With an empty board, highestCardNo stays 0 and no hukam list is built.
            if (BoardController.Instance.CardsInBoard.Count > 0)
            {
				highestCardNo = ReturnHighestNo(CardType);
				hukamCard_INBOARD = ReturnHukamlistInboard(CardType);
            }
            var HighestHukamCardInBoard = ReturnHighestHukam(hukamCard_INBOARD);
            var haveHigherCard = false;
            var haveHigherHukam = false;
            // When hukam is on the board and the requested type is not hukam, only haveHigherHukam
            // is computed and haveHigherCard stays false. Otherwise haveHigherCard is set when the
            // hand's highest matching card beats the board's. For example, a board high of 9
            // against a hand holding 5, 11 and 12 sets it true.
            if (CardType != GameController.Instance.hukam && hukamCard_INBOARD.Count > 0)
            {
                var highestCardNo1 = 0;
                if (hukamCard_INBOARD.Count > 0 && listOfcardTypeByHukam.Count > 0)
                {
                    highestCardNo1 = listOfcardTypeByHukam.Max(cardno => cardno.CardNumber);
                }

                if (HighestHukamCardInBoard < highestCardNo1)
                {

                    haveHigherHukam = true;
                }
            }

            else if (listOfCardTypeByType.Count() > 0)
            {
                var highestCardNo2 = listOfCardTypeByType.Max(cardno => cardno.CardNumber);
                if (highestCardNo < highestCardNo2)
                {
                    haveHigherCard = true;
                }
            }

            Debug.Log("Highest card no " + highestCardNo + "Having Higher card " + haveHigherCard);
            // With haveHigherCard and no board hukam, only matching cards above highestCardNo are
            // enabled (11 and 12 in the example, while 5 is disabled). With hukam on the board or
            // no higher card, every matching card is enabled. Cards of other types are always
            // disabled here.
            for (int i = 0; i < CardsforPlayer.Count; i++)
            {
                if (CardType == CardsforPlayer[i].CardType)
                {
                    if (haveHigherCard && CardsforPlayer[i].CardNumber > highestCardNo && hukamCard_INBOARD.Count == 0)
                    {
                        Debug.Log("Enabling card => " + CardType + CardsforPlayer[i].CardNumber);
                        CardsforPlayer[i].EnableCard();
                        EnabledCards.Add(CardsforPlayer[i]);
                        enable_CardNo++;
                    }
                    else if (!haveHigherCard || hukamCard_INBOARD.Count > 0)
                    {
                        Debug.Log("Enabling card when bool false =>" + CardType + CardsforPlayer[i].CardNumber);
                        CardsforPlayer[i].EnableCard();
                        EnabledCards.Add(CardsforPlayer[i]);
                        enable_CardNo++;
                    }
                    else
                    {
                        CardsforPlayer[i].DisableCard();
                    }
                }
                else
                {
                    CardsforPlayer[i].DisableCard();
                }
            }

            Debug.Log("<color=green>♣♣ EnabledCard No after type card" + enable_CardNo + "</color>"
                              + "HighestHukam" + HighestHukamCardInBoard + "HavingHigherHukam" + haveHigherHukam);
            // Zero means the hand holds no card of the requested type, so hukam cards are tried
            // next.
            if (enable_CardNo == 0)
            {
                for (int i = 0; i < CardsforPlayer.Count; i++)
                {
                    if (CardsforPlayer[i].CardType == GameController.Instance.hukam)
                    {
                        // Example: board hukam high 7 and hand hukam 4 and 10 enable only 10. If
                        // hukam is on the board and the hand cannot beat it, no hukam is enabled
                        // here.
                        if (haveHigherHukam)
                        {
                            if ((CardsforPlayer[i].CardNumber > HighestHukamCardInBoard))
                            {
                                enable_CardNo++;
                                EnabledCards.Add(CardsforPlayer[i]);
                                CardsforPlayer[i].EnableCard();
                            }
                        }
                        else if (!haveHigherHukam && hukamCard_INBOARD.Count == 0)
                        {
                            enable_CardNo++;
                            EnabledCards.Add(CardsforPlayer[i]);
                            CardsforPlayer[i].EnableCard();
                        }
                    }
                }
                Debug.Log("<color=green>♣♣ EnabledCard No after Hukam card" + enable_CardNo + "</color>");
                // No matching card and no allowed hukam, so the whole hand becomes playable.
                if (enable_CardNo == 0)
                {
                    EnableAllCards();
                }
            }

        }

		/// <summary>
		/// Highest CardNumber among board cards of the given type, or 0 when there are none.
		/// </summary>
		int ReturnHighestNo(string CardType)
		{
			var available_Card = BoardController.Instance.CardsInBoard.Where(ctype => ctype.CardType == CardType).ToList();
			if (available_Card.Count > 0)
			{
				return available_Card.Max(cardno => cardno.CardNumber);
			}
			return 0;
		}
		/// <summary>
		/// Hukam cards on the board, but an empty list when the requested type is itself hukam, so
		/// such requests go through the type branch only.
		/// </summary>
		List<CardController> ReturnHukamlistInboard(string CardType)
		{
			if (CardType != GameController.Instance.hukam)
			{
				return BoardController.Instance.CardsInBoard.Where(type => type.CardType == GameController.Instance.hukam).ToList();
			}
			else
			{
				return new List<CardController>();
			}
		}
		
		/// <summary>
		/// Adds to EnabledCards without clearing it; CheckAndEnableCards reaches it only right
		/// after a reset or with nothing enabled yet.
		/// </summary>
		internal void EnableAllCards()
        {
            for (int i = 0; i < CardsforPlayer.Count; i++)
            {
                EnabledCards.Add(CardsforPlayer[i]);
                CardsforPlayer[i].EnableCard();

            }
        }

        /// <summary>
        /// Blocks input on every card, hides each card's Image component and clears
        /// IsSingleClicked, leaving EnabledCards untouched.
        /// </summary>
        internal void DisableAllCards()
		{
            for (int i = 0; i < CardsforPlayer.Count; i++)
            {
                CardsforPlayer[i].DisableCardInput();
                CardsforPlayer[i].GetComponent<Image>().enabled = false;
                CardsforPlayer[i].IsSingleClicked = false;
            }
        }
        /// <summary>
        /// Highest CardNumber in the given list, or 0 when it is empty.
        /// </summary>
        private int ReturnHighestHukam(List<CardController> hukamCard_INBOARD)
        {
            if (hukamCard_INBOARD.Count > 0)
            {
                return hukamCard_INBOARD.Max(cardno => cardno.CardNumber);
            }
            return 0;
        }

        /// <summary>
        /// Spawns a coin under the board at this seat's position, moves it to the table centre over
        /// 1 second, then to the total boot text over 0.6 seconds, and destroys it. The nested
        /// OnComplete callbacks chain these steps.
        /// </summary>
        internal void startBootCollectionAnimation()
        {
            var coin = Instantiate(GameController.Instance.CoinPrefab, BoardController.Instance.transform);
            coin.transform.position = this.transform.position;

            coin.transform.DOMove(GameController.Instance.CenterPosition, 1f).OnComplete(() =>
            {
                coin.transform.DOMove(GameController.Instance.TotalBootValueText.transform.position, 0.6f).OnComplete(() =>
                {
                    Destroy(coin);
                });
            });
        }

        internal void ShowChatmsg(string msg)
        {
        }

        /// <summary>
        /// Shows winnerBid/SelectedBid. SelectedBid 3 with winnerBid 4 gives a green check and
        /// black "4/3"; winnerBid 2 gives red with white "2/3".
        /// </summary>
        internal void SetBidText(int winnerBid)
        {
            checkMarkImg.color = (winnerBid >= SelectedBid) ? GameController.Instance.greenColor : GameController.Instance.redColor;
            bidScore.color = (winnerBid >= SelectedBid) ? Color.black : Color.white;
            bidScore.text = winnerBid.ToString() + "/" + SelectedBid.ToString();
        }
        
    }

}
