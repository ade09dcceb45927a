/*
 * Tracks the cards played onto the table during a hand and animates them in and out.
 * AddCardToBoard tweens a thrown card to its spot and records it in CardsInBoard. After the tween
 * time plus 0.1 s, setCardParent reparents the card under the throw position and briefly
 * re-enables the horizontal layout group to re-space the cards. When a hand is won,
 * CheckAndCollectCards gathers every board card under the winner's throw position. After 0.12 s,
 * AllCardsMoveToPlayerPositionAnimation sends them to the winner's profile, and DestroyCards then
 * removes them and clears the list and the current card type.
 */
using System.Collections;
using System.Collections.Generic;
using CallBreak.Animations;
using CallBreak.CardHouse;
using UnityEngine;
using UnityEngine.UI;

namespace CallBreak.GamePlay
{
    // CALCULATE THE ENTIRE WIND AND HAND OUR CALLBREAK PER HAND
    public class BoardController : MonoBehaviour
    {
        /// <summary>
        /// Singleton reference set in Awake; GameController and other scripts reach the board
        /// through it.
        /// </summary>
        public static BoardController Instance;
        /// <summary>
        /// Cards thrown in the current hand, in throw order; AddCardToBoard fills it, and
        /// DestroyCards or ResetBoardWhenReconnect empties it.
        /// </summary>
        public List<CardController> CardsInBoard;
        AnimationManager animationManager = new AnimationManager();
        [SerializeField] internal Transform cardPosition;
        /// <summary>
        /// Type of the card that leads the hand; AddCardToBoard only overwrites it while it holds
        /// "N", and DestroyCards sets it back to an empty string.
        /// </summary>
        internal string CurrentTypeOfCard = "";
        internal string HukamType;
        [SerializeField] internal HorizontalLayoutGroup horizontalLayoutGroup;
        public Transform TargetPosition;
        /// <summary>
        /// Last throw position and card passed to AddCardToBoard, kept in fields so the delayed
        /// reparent can use them.
        /// </summary>
        [SerializeField] private GameObject playerCardThrowPosition;
        [SerializeField] CardController cardtothrow;

        /// <summary>
        /// Keeps the first BoardController as Instance; a later one destroys only this component,
        /// not its GameObject.
        /// </summary>
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != null)
            {
                Destroy(this);
            }
        }

        // AFTER THROW CARD SET PARENT OF THROW CARD 
        private IEnumerator setCardParent(CardController cardtothrow, GameObject playerCardThrowPosition, float delay)
        {
            // Runs after the move tween, so the card is reparented only once it has reached the
            // throw spot; each card keeps its own spot when several are added at once.
            yield return new WaitForSeconds(delay);
            Debug.Log("CardToThrow => " + cardtothrow);
            if (cardtothrow != null)
            {
                // Centred anchors with a zero anchored position put the card exactly on its new
                // parent's pivot, at unit scale.
                cardtothrow.transform.SetParent(playerCardThrowPosition.transform);
                var RT = cardtothrow.GetComponent<RectTransform>();
                RT.anchorMax = new Vector2(0.5f, 0.5f);
                RT.anchorMin = new Vector2(0.5f, 0.5f);
                RT.anchoredPosition = Vector2.zero;
                RT.localScale = Vector3.one;
            }
            // The parent's child count has just changed, so the layout group re-spaces its
            // children.
            StartCoroutine(horizonatalLayoutGroupOnOff());
        }

        public void ResetHorizontalLayoutGroupValue()
        {
            // -500 is the same spacing GetSpaaccingBetweenCard returns for zero cards or for more
            // than 13.
            horizontalLayoutGroup.spacing = -500;
        }

        /// <summary>
        /// Enables the layout group for 0.1 s so it arranges its children once, then disables it
        /// again, leaving the children where the layout placed them.
        /// </summary>
        internal IEnumerator horizonatalLayoutGroupOnOff()
        {
            horizontalLayoutGroup.enabled = true;
            // Spacing is recomputed only on rejoin or when the last thrown card came from this
            // user's own seat; otherwise the group lays out with its current spacing.
            if (CallbackTarget.Instance.IsRejoined || EventManager.Instance.userThrowCardShow.data.seatIndex == GameController.Instance.GetSeatIndex(EventManager.Instance.signup.userData._id))
            {
                horizontalLayoutGroup.spacing = GetSpaaccingBetweenCard(horizontalLayoutGroup.gameObject.transform.childCount);
            }

            yield return new WaitForSeconds(0.1f);
            horizontalLayoutGroup.enabled = false;
        }

        /// <summary>
        /// Maps a child count to spacing, which becomes less negative as the count rises: 1 card
        /// gives -1765 and 13 cards give -550, while 0 and any count above 13 fall to -500.
        /// </summary>
        private float GetSpaaccingBetweenCard(int cardsCount)
        {
            switch (cardsCount)
            {
                case 0:
                    return -500f;
                case 1:
                    return -1765f;
                case 2:
                    return -1625f;
                case 3:
                    return -1490f;
                case 4:
                    return -1360f;
                case 5:
                    return -1235f;
                case 6:
                    return -1115f;
                case 7:
                    return -1005f;
                case 8:
                    return -905f;
                case 9:
                    return -815f;
                case 10:
                    return -735f;
                case 11:
                    return -665f;
                case 12:
                    return -605f;
                case 13:
                    return -550f;
                default:
                    return -500f;
            }
        }

        // THIS FUNCTION CALL WHEN PLAYER THROW CARD 
        // THIS METHOD ADD CARD IN BOARD ALSO SET TYPE OF CARD IN THIS HAND i.e S,C,D,H 
        // ADD ALSO MOVE CARD ANIMATION 
        internal void AddCardToBoard(CardController CardToThrow, GameObject thrownCardPosition, Transform _cardPosition, float animationTime)
        {
            // With a null card nothing is moved or recorded, but the delayed reparent and the
            // sound below still run using the previously stored card and position.
            if (CardToThrow != null)
            {
                playerCardThrowPosition = thrownCardPosition;
                cardtothrow = CardToThrow;

                if (CurrentTypeOfCard == "N")
                {
                    CurrentTypeOfCard = CardToThrow.CardType;
                }
                cardtothrow.gameObject.GetComponent<Image>().enabled = false;
                // Tweens the card to the anchored position of _cardPosition over animationTime;
                // the reparent below waits animationTime + 0.1 s, so it happens after this tween
                // ends.
                animationManager.MoveObject(CardToThrow.gameObject.GetComponent<RectTransform>(), _cardPosition.GetComponent<RectTransform>().anchoredPosition, 0.9f, animationTime, DG.Tweening.Ease.Linear);
                CardsInBoard.Add(CardToThrow);
            }
            StartCoroutine(setCardParent(cardtothrow, playerCardThrowPosition, animationTime + 0.1f));
            // No throw sound plays while the client is in the rejoined state.
            if (!CallbackTarget.Instance.IsRejoined)
            {
                GameController.Instance.PlaySound(SoundType.SoundState.ThrowCard);
            }
        }



        // collected all cards in board and move to winner position
        internal void CheckAndCollectCards(int winnerSeatIndex)
        {
            // winnerSeatIndex must match some player's PlayerIndex, because ReturnPlayerwithSI
            // returns null otherwise and this line dereferences its result.
            Transform pos = GameController.Instance.ReturnPlayerwithSI(winnerSeatIndex).GetComponent<Playing.PlayerController>().PlayerPositionAndRotationInfo.ThrownCardPosition.transform;
            for (int i = 0; i < CardsInBoard.Count; i++)
            {
                if (CardsInBoard != null)
                {
                    // Each card is reparented and then tweened toward local zero in 0.08 s with
                    // OutExpo, so the cards gather on the winner's throw spot.
                    CardsInBoard[i].transform.SetParent(pos);
                    CardsInBoard[i].GetComponent<RectTransform>().localScale = Vector3.one;
                    animationManager.MoveObject(CardsInBoard[i].GetComponent<RectTransform>(), Vector3.zero, 1f, 0.08f, DG.Tweening.Ease.OutExpo);
                }
            }
            GameController.Instance.PlaySound(SoundType.SoundState.HathComing);
            // Runs the second stage after 0.12 s, just after the 0.08 s gather. Invoke looks up
            // the method by its name string, so renaming AllCardsMoveToPlayerPositionAnimation
            // also needs this string changed.
            Invoke("AllCardsMoveToPlayerPositionAnimation", 0.12f);
        }

        private void AllCardsMoveToPlayerPositionAnimation()
        {
            // The winner is read from the stored winOfRound event, not from CheckAndCollectCards'
            // argument, so both must refer to the same seat.
            int winnerseatIndex = EventManager.Instance.winOfRound.data.seatIndex;
            Playing.PlayerController ReturnPlayer = GameController.Instance.ReturnPlayerwithSI(winnerseatIndex);
            for (int i = 0; i < CardsInBoard.Count; i++)
            {
                if (CardsInBoard[i] != null)
                {
                    animationManager.MoveObject(CardsInBoard[i].GetComponent<RectTransform>(), ReturnPlayer.PlayerPositionAndRotationInfo.PlayerProfilePostion, 0.7f, 0.07f, DG.Tweening.Ease.Linear);
                }
            }
            // Shows the hand count from the winOfRound event on the winner's bid text.
            ReturnPlayer.SetBidText(EventManager.Instance.winOfRound.data.handCount);
            StartCoroutine(DestroyCards());
        }

        private IEnumerator DestroyCards()
        {
            // Waits 0.07 s, the same as the move-to-profile tween duration, before destroying the
            // cards.
            yield return new WaitForSeconds(0.07f);
            for (int i = 0; i < CardsInBoard.Count; i++)
            {
                if (CardsInBoard[i] != null)
                {
                    Destroy(CardsInBoard[i].gameObject);
                }
            }

            yield return new WaitForSeconds(0.1f);
            // Clearing the list and the card type waits a further 0.1 s after the destroy calls.
            CardsInBoard.Clear();
            CurrentTypeOfCard = "";

            // Destroy Image card when turnWinner Show
            foreach (var item in tableCardsParents)
            {
                // Unity's Destroy takes effect at the end of the frame, so childCount does not
                // shrink during this loop and indexing by i reaches every child.
                for (int i = 0; i < item.transform.childCount; i++)
                {
                    Debug.Log($"<color=gray> {item.transform.GetChild(i).name} </color>");
                    Destroy(item.transform.GetChild(i).gameObject);
                }
            }
        }

        /// <summary>
        /// Parents of the card images shown on the table; DestroyCards empties them at the end of
        /// each won hand.
        /// </summary>
        [SerializeField] internal GameObject[] tableCardsParents;

        /// <summary>
        /// Removes board cards at once, with no animation, and clears the list; unlike
        /// DestroyCards, it leaves CurrentTypeOfCard and tableCardsParents untouched.
        /// </summary>
        internal void ResetBoardWhenReconnect()
        {
            for (int i = 0; i < CardsInBoard.Count; i++)
            {
                if (CardsInBoard[i] != null)
                {
                    Destroy(CardsInBoard[i].gameObject);
                }
            }
            CardsInBoard.Clear();
        }
    }

}
