/*
 * Drives the local player's rummy hand and the table's card slots in a Unity scene. Incoming
 * messages for picks, discards, finishes, declares and timeouts arrive as JSONObject data in the
 * OnReceive methods. These animate a throwaway card sprite, edit
 * PlayerController.Inst.card_group_list, rebuild the hand objects by card name and relay them.
 * Button clicks and drag drops go the other way: they check GameState and hand size before sending
 * a packet through SocketHendler. Every card is known by a name of the form type-number-deck,
 * parsed again wherever a sprite, wild marker or CardDetail is needed, and the group validators
 * feed the declare payload, the group labels and the point totals.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    /// <summary>
    /// Awake overwrites the static Inst, and the rest of the class and its callers reach the
    /// component through that field. Most methods read and replace
    /// PlayerController.Inst.card_group_list, a list of groups in which each inner list is one
    /// visual group of hand cards in left-to-right order. Every path here that edits it ends with a
    /// layout call such as PlayerController.Inst.CardArrangement or CardArrangementWhenPick, so the
    /// screen follows the list.
    /// </summary>
    public class CardManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it is null until this component has awoken; being static, it holds
        /// whichever instance ran Awake most recently.
        /// </summary>
        public static CardManager Inst = null;
        /// <summary>
        /// Static events let card objects react without this class holding references to them.
        /// ResetNormalCard is raised when the selection is cleared or the hand is relaid after a
        /// pick, DragResetCard on the same relayout, and ResetTossCard with a scale; all three are
        /// raised only through the On* helpers below.
        /// </summary>
        public static event System.Action ResetNormalCard = null;
        public static event System.Action<CardController> DragResetCard = null;
        public static event System.Action<Vector3> ResetTossCard = null;
        public GameObject ExtraCard;
        public GameObject GetPositionObj;
        public GameObject DiscardedCardParent;
        /// <summary>
        /// World position a picked card flies to: the last hand card for the local player, or the
        /// picker's seat object for others. Written by AddCardInGroupListWhenPick,
        /// FinishCardReturnToMyCards and the other-player branch of OnPickFromCloseDeck.
        /// </summary>
        internal Vector3 pickTarget;
        /// <summary>
        /// Thumbnail objects built by OnReceiveDicardedCard from a dscd array, one per entry;
        /// destroyed before each rebuild and by ResetDiscardedCard.
        /// </summary>
        public List<GameObject> discardedList;
        /// <summary>
        /// Local positions restored to my13Card by index in ResetTableCard, so it must not hold
        /// more entries than my13Card.
        /// </summary>
        public List<Vector3> my13CardStartPos = new List<Vector3>();
        /// <summary>
        /// Names of discarded cards used as a stack: CardThrow and the direct-show path of
        /// OnReceiveDiscardCard push onto the end, and ShowLastCardOnDiscardedCard pops the end
        /// when the open card is taken.
        /// </summary>
        public List<string> DiscardedCardList;
        /// <summary>
        /// Running point sum filled by SetGroupType or ShowTotalScore and capped at 80 before it is
        /// written to PlayingUI.Inst.YourScore.
        /// </summary>
        internal int TotalScore;
        /// <summary>
        /// Card names held between a drop or button click and OnButtonClick, whose Discard and
        /// Finish cases send them in the DSCRD and FNS packets.
        /// </summary>
        string DiscardName;
        string FinishcardName;
        /// <summary>
        /// Starts true; this class only ever sets it to false, when CardMoveToFinishSlot takes a
        /// card out of the hand.
        /// </summary>
        internal bool canSendGroping = true;
        /// <summary>
        /// The null check matters because invoking an event with no subscribers throws a
        /// NullReferenceException. Both callers in this class pass Vector3.zero.
        /// </summary>
        public static void OnResetTossCard(Vector3 scale)
        {
            if (ResetTossCard != null)
            {
                ResetTossCard(scale);
            }
        }
        public static void OnResetNormalCard()
        {
            if (ResetNormalCard != null)
            {
                ResetNormalCard();
            }
        }
        public static void OnResetDragCard(CardController card)
        {
            if (DragResetCard != null)
            {
                DragResetCard(card);
            }
        }
        /// <summary>
        /// Finds three scene objects by name. GameObject.Find returns only active objects, so if
        /// one of them is inactive or renamed its field stays null, and later calls on ExtraCard,
        /// GetPositionObj or DiscardedCardParent throw; only SetStartThirteenCard checks ExtraCard
        /// for null.
        /// </summary>
        void Awake()
        {
            Inst = this;
            ExtraCard = GameObject.Find("ExtraCard");
            GetPositionObj = GameObject.Find("GetPosition");
            DiscardedCardParent = GameObject.Find("DiscardedCardParent");
        }
        /// <summary>
        /// Handles the local timeout message. The turn ends for the UI at once: buttons are hidden,
        /// both deck glows go off and the state becomes TurnPass, so no pick or discard can start
        /// while the forced throw runs.
        /// </summary>
        internal void OnReceiveUserTimeOut(JSONObject data)
        {
            PlayingUI.Inst.HideAllBtn();
            PlayerController.Inst.ShowOpenGlow(false);
            PlayerController.Inst.ShowCloseGlow(false);
            PlayerController.Inst._gameState = GameState.TurnPass;
            // A non-empty ctth field names the card to throw for the player; an empty value after
            // trimming means nothing is thrown and only the UI is reset.
            if (data.GetField("ctth").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry) != "")
            {
                StartCoroutine(OnTimeOutThrowCard(data));
            }
            // Popups here are shown and hidden by scale, so a scale of exactly one marks an open
            // popup; any other scale leaves it alone.
            if (PlayingPopUp.Inst.GetComponent<RectTransform>().localScale.Equals(Vector3.one))
            {
                PlayingPopUp.Inst.ClosePopUp();
            }
        }
        /// <summary>
        /// Lays the hand out as evenly spaced cards, first center at cardWidth/2 and step
        /// (TotalWidth - cardWidth)/12. With TotalWidth 1200 and cardWidth 120 the step is 90,
        /// giving centers 60, 150, ... up to 1140 for the thirteenth card, whose right edge lands
        /// exactly on TotalWidth. The same x goes to ITLIONGC.Inst.my13Cards[i], which must be at
        /// least as long as PlayerController.Inst.my13Card.
        /// </summary>
        internal void SetStartThirteenCard()
        {
            PlayingUI.Inst.GameModeText.transform.localScale = Vector3.zero;
            int widthCalArr = 12;
            float widthCal = ((RummyGS.Inst.TotalWidth - RummyGS.Inst.cardWidth) / widthCalArr);
            float xVal = RummyGS.Inst.cardWidth / 2f;
            Debug.LogError("my 13 card Count>>>>>>>" + PlayerController.Inst.my13Card.Count);
            for (int i = 0; i < PlayerController.Inst.my13Card.Count; i++)
            {
                PlayerController.Inst.my13Card[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(xVal, 0);
                ITLIONGC.Inst.my13Cards[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(xVal, 0);
                // Order -1 puts each card behind other canvases until a later arrangement gives it
                // a positive sorting order.
                PlayerController.Inst.my13Card[i].GetComponent<UnityEngine.Canvas>().sortingOrder = -1;
                xVal += widthCal;
            }
            if (ExtraCard != null)
            {
                ExtraCard.GetComponent<UnityEngine.Canvas>().sortingOrder = -1;
            }
        }
        /// <summary>
        /// Runs the forced discard for a timeout. If a card already sits in the finish slot, it is
        /// first animated back into the hand and this coroutine waits for that, so the hand holds
        /// the card again before CardThrow searches it by name.
        /// </summary>
        IEnumerator OnTimeOutThrowCard(JSONObject data)
        {
            if(PlayerController.Inst.finishCard.GetComponent<CardController>().isFinishFill)
            {
                yield return StartCoroutine(FinishCardReturnToMyCards());
            }
            int si = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            string cardtoThrow = data.GetField("ctth").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            string uid = data.GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            PlayerController.Inst._gameState = GameState.TurnPass;
            RummyGS.Inst.SelectedCard.Clear();
            // finish and afterFinish both false: the card is pushed onto DiscardedCardList, flies
            // to the open slot and is shown there.
            StartCoroutine(CardThrow(uid, si, cardtoThrow, false, false));
            // The zero wait only ends the coroutine a frame later; CardThrow is started, not
            // awaited.
            yield return new WaitForSeconds(0);
        }
        /// <summary>
        /// Open-deck and closed-deck picks share one coroutine; the flag picks the start position
        /// and whether the card flips on arrival.
        /// </summary>
        internal void OnReceivePickCardFromOpenDeck(JSONObject data)
        {
            StartCoroutine(OnPickFromCloseDeck(data, false));
        }
        internal void OnReceivePickCardFromCloseDeck(JSONObject data)
        {
            StartCoroutine(OnPickFromCloseDeck(data, true));
        }
        /// <summary>
        /// For the seat matching si, a local pick loads the card onto ExtraCard, appends it to the
        /// last group and waits for the fly-in. Another player's pick only loads ExtraCard's data
        /// and plays a fly-to-seat animation without waiting. The seat must have
        /// SeatStatus.Allowed; any other seat is ignored even if its index matches.
        /// </summary>
        IEnumerator OnPickFromCloseDeck(JSONObject data, bool isFromCloseDeck)
        {
           
                RummySoundManager.Inst.OnCard_PickSource();
            // Hides the drop button on every pick, local or not.
            PlayingUI.Inst.ShowDropBtn(Vector3.zero);
            int sitIndex = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            string userId = data.GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
            {
                if (PlayerController.Inst.playerList[i]._seatStatus.Equals(SeatStatus.Allowed))
                {
                    if (PlayerController.Inst.playerList[i]._playerDetails.seatIndex.Equals(sitIndex))
                    {
                        // A standing or watching user with the same id falls into the other-player
                        // branch, so the card only flies toward the seat.
                        if (userId.Equals(GameManager.Inst._userProfile.UserId) && PlayerController.Inst._userStatus != UserStatus.StandUp && PlayerController.Inst._userStatus != UserStatus.Watching)
                        {
                            // CardDiscard lets CheckOverLapLogic and the discard and finish
                            // buttons act; the discard paths also need more than 13 cards.
                            PlayerController.Inst._gameState = GameState.CardDiscard;
                            PlayingUI.Inst.AlertMsgBg.GetComponent<RectTransform>().localScale = Vector3.zero;
                            // worldPositionStays true keeps ExtraCard's screen position while it
                            // joins MyCards; the local scale is then reset to one, because keeping
                            // the world position under a new parent changes the local scale to
                            // compensate.
                            ExtraCard.transform.SetParent(GameObject.Find("MyCards").transform,true);
                            ExtraCard.transform.localScale = Vector3.one;
                            string cardName = data.GetField("card").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                            var cardArr = cardName.Split('-');
                            var cardType = cardArr[0];
                            var cardNumber = int.Parse(cardArr[1]);
                            if(cardType != "j" && cardNumber == PlayerController.Inst.wildCard.GetComponent<CardController>().number)
                            {
                                SetPickCardData(cardName, ExtraCard, CardType.Normal);
                            }else
                            {
                                SetPickCardData(cardName, ExtraCard, CardType.Normal);
                            }
                            // Must come after SetPickCardData. It sets pickTarget from the card
                            // that was last before the append, adds ExtraCard's CardController to
                            // the last group and relays the hand.
                            AddCardInGroupListWhenPick();
                            // ExtraCard is placed at pickTarget, the world position of the card
                            // that was last before the append.
                            ExtraCard.transform.position = pickTarget;
                            string backcard = "";
                            if(ExtraCard.GetComponent<CardController>().wildorNot)
                            {
                                backcard = RummyGS.Inst.retruncardname(cardName);
                            }else
                            {
                                backcard = RummyGS.Inst.retruncardname(cardName);
                            }
                           
                            // From the closed deck the copy starts with the card_back sprite and,
                            // since closedeck and isMyTurn are both true, flips halfway to show
                            // the face.
                            if (isFromCloseDeck)
                            {
                                yield return StartCoroutine(pickCardAndPutCard_Animation(PlayerController.Inst.closeCard.transform.position, pickTarget, Vector3.one, new Vector3(1, 1, 1), backcard, true, "card_back", true, false));
                            }
                            else
                            {
                                // From the open deck, the open slot's wild marker is hidden and
                                // the previous discard is revealed before the face-up copy flies
                                // over, so the slot does not show the picked card while it is in
                                // flight.
                                PlayerController.Inst.openCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                                ShowLastCardOnDiscardedCard();
                                yield return StartCoroutine(pickCardAndPutCard_Animation(PlayerController.Inst.openCard.transform.position, pickTarget, Vector3.one, new Vector3(1, 1, 1), backcard, false, backcard, true, false));
                            }
                            // Final layout after the fly-in; the sprite in flight has already been
                            // destroyed by the animation.
                            PlayerController.Inst.CardArrangement();
                            yield return new WaitForSeconds(0.0f);
                        }
                        else
                        {
                            // Another player's pick: the copy flies to that player's seat object.
                            pickTarget = PlayerController.Inst.playerList[i].transform.position;
                            string cardName = data.GetField("card").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                            var cardArr = cardName.Split('-');
                            var cardType = cardArr[0];
                            var cardNumber = int.Parse(cardArr[1]);
                            // ExtraCard still receives the picked card's data here, including wild
                            // state, although it is not added to card_group_list on this path.
                            if (cardType != "j" && cardNumber == PlayerController.Inst.wildCard.GetComponent<CardController>().number)
                            {
                                SetPickCardData(cardName, ExtraCard, CardType.Wild);
                                //Wild
                            }
                            else
                            {
                                SetPickCardData(cardName, ExtraCard, CardType.Normal);
                                //Normal
                            }
                            string backcard = "";
                            if (ExtraCard.GetComponent<CardController>().wildorNot)
                            {
                                backcard = RummyGS.Inst.retruncardname(cardName);
                            }
                            else
                            {
                                backcard = RummyGS.Inst.retruncardname(cardName);
                            }

                            if (isFromCloseDeck)
                            { 
                                // Not awaited, so the loop and the 13-card check run while the
                                // sprite still moves. isMyTurn is false, so there is no flip, and
                                // a closed-deck pick stays on the card_back sprite all the way.
                                StartCoroutine(pickCardAndPutCard_Animation(PlayerController.Inst.closeCard.transform.position, pickTarget, Vector3.one, new Vector3(1, 1, 1), backcard, true, "card_back", false, false));
                            }
                            else
                            {
                                PlayerController.Inst.openCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                                ShowLastCardOnDiscardedCard();
                                StartCoroutine(pickCardAndPutCard_Animation(PlayerController.Inst.openCard.transform.position, pickTarget, Vector3.one, new Vector3(1, 1, 1), backcard, false, backcard, false, false));
                            }
                        }
                     
                    }
                }
            }
            // Only the local branch adds to card_group_list, so more than 13 cards can follow only
            // a local pick; the state is then set to CardDiscard once more.
            if(PlayerController.Inst.ReturnCardCount(PlayerController.Inst.card_group_list) > 13)
            {
                PlayerController.Inst._gameState = GameState.CardDiscard;
            }
        }
        /// <summary>
        /// Pops the top of the DiscardedCardList stack when the open card is taken and shows the
        /// card beneath it. With [a, b, c] the slot shows b and the list becomes [a, b]. With one
        /// entry, or none, the slot returns to the empty background and the list is emptied.
        /// </summary>
        internal void ShowLastCardOnDiscardedCard()
        {
            if (DiscardedCardList.Count >= 1)
            {
                if (DiscardedCardList.Count > 1)
                {
                    string CardName = DiscardedCardList[DiscardedCardList.Count - 2];
                    SetOtherCard(CardName, PlayerController.Inst.openCard, CardType.Open);
                    // List.Remove deletes the first equal string, which is the top entry as long
                    // as each full name, deck number included, appears in the stack once.
                    DiscardedCardList.Remove(DiscardedCardList[DiscardedCardList.Count - 1]);
                }
                else if (DiscardedCardList.Count == 1)
                {
                    string.Concat("deck_tran_", GameManager.Inst._tableInfo.TableTheme);
                    PlayerController.Inst.openCard.GetComponent<Image>().sprite = GameModeManager.Inst.Open_And_Finish_SlotBG;
                    DiscardedCardList.Remove(DiscardedCardList[0]);
                    DiscardedCardList.Clear();
                }
            }
            else
            {
                string.Concat("deck_tran_", GameManager.Inst._tableInfo.TableTheme);
                PlayerController.Inst.openCard.GetComponent<Image>().sprite = GameModeManager.Inst.Open_And_Finish_SlotBG;
                DiscardedCardList.Clear();
            }
            print("Discarded CArd List>>>>>>>>" + DiscardedCardList.Count);
        }
        /// <summary>
        /// Plays a throwaway card sprite between two world positions; no real card moves. The copy
        /// starts with the sprite named by backcard, moves and scales over 0.3 s and is destroyed
        /// after 0.4 s. When closedeck and isMyTurn are both true it first flips and swaps to the
        /// cardname sprite, for 0.9 s in all. isWildCard only controls whether the copy's first
        /// child marker is shown.
        /// </summary>
        public IEnumerator pickCardAndPutCard_Animation(Vector3 fromPos, Vector3 toPos, Vector3 fromScale, Vector3 toScale, string cardname, bool closedeck, string backcard, bool isMyTurn,bool isWildCard)
        {
            Vector3 targetPos = toPos;
            GameObject CardPrefab = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "CardBack"));
            CardPrefab.transform.localScale = fromScale;
            RectTransform cardPrefab = CardPrefab.GetComponent<RectTransform>();
            // worldPositionStays false keeps the prefab's local setup under PrefabGenerateParent;
            // the world position is set just after.
            cardPrefab.SetParent(GameObject.Find("PrefabGenerateParent").transform, false);
                if(cardPrefab.transform.childCount>=1 && isWildCard)
                {
                cardPrefab.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
                }

            cardPrefab.gameObject.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(backcard);
            cardPrefab.position = fromPos;
            // MoveTo also carries a scale key and ScaleTo drives the same scale, both linear over
            // 0.3 s; the 0.4 s wait lets both finish before the next step.
            iTween.MoveTo(cardPrefab.gameObject, iTween.Hash("position", targetPos, "scale", toScale, "time", 0.3f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(cardPrefab.gameObject, iTween.Hash("scale", toScale, "time", 0.3f, "easeType", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.4f);
            // The single & evaluates both flags; the flip still needs both to be true.
            if (closedeck & isMyTurn)
            {
                if(cardPrefab.transform.childCount>=1)
                {
                cardPrefab.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                }
                  // iTween.RotateBy counts in whole turns, so y 0.5 over 0.5 s turns the card 180
                  // degrees, from its 180-degree start back to face front.
                  cardPrefab.transform.eulerAngles = new Vector3(0, 180, 0);
                iTween.RotateBy(cardPrefab.gameObject, iTween.Hash("y", 0.5f, "time", .5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.25f);
                // The face sprite is swapped at the midpoint of the turn, when the card is
                // edge-on, and the wild marker comes back only for wild cards.
                cardPrefab.gameObject.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(cardname);
                if(isWildCard && cardPrefab.transform.childCount >= 1)
                {
                    
                    cardPrefab.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
                }
                yield return new WaitForSeconds(0.25f);
                
            }
            // Destroyed on every path, so callers show the real card or slot themselves after
            // yielding on this coroutine.
            Destroy(cardPrefab.gameObject);
        }
        /// <summary>
        /// Loads a name of the form type-number-deck onto CardObj's Image and CardController. For
        /// "k-7-2" the sprite is looked up as "k-7", so both decks share art, while number 7, deck
        /// 2 and the full name go on the controller. Fewer than three parts throws
        /// IndexOutOfRangeException, and a non-numeric number or deck throws FormatException from
        /// int.Parse.
        /// </summary>
        internal void SetPickCardData(string cardName, GameObject CardObj,CardType _cardType)
        {
            var cardArr = cardName.Split('-');
            var _cardCat = cardArr[0].Trim(ELDAVEXConfig.Inst.trim_char_arry);
            var _cardVal = cardArr[1].Trim(ELDAVEXConfig.Inst.trim_char_arry);
            string _cardDeck = cardArr[2].Trim(ELDAVEXConfig.Inst.trim_char_arry);
            string str = _cardCat + "-" + _cardVal;
            CardObj.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(str);
            CardObj.GetComponent<CardController>().type = _cardCat;
            CardObj.GetComponent<CardController>().number = int.Parse(_cardVal);
            CardObj.GetComponent<CardController>().deck = int.Parse(_cardDeck);
            CardObj.GetComponent<CardController>().name = cardName;
            // _cardType is stored as given; wildorNot does not depend on it and is worked out
            // below from the wild card.
            CardObj.GetComponent<CardController>()._cardtype = _cardType;
            CardObj.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
            // Wild when the number equals the wild card's number and neither this card nor the
            // wild card has type j. With a wild card of number 7, "f-7-1" becomes wild and shows
            // the marker child, while "j-7-1" does not.
            if (int.Parse(_cardVal) == PlayerController.Inst.wildCard.GetComponent<CardController>().number && _cardCat != "j" && PlayerController.Inst.wildCard.GetComponent<CardController>().type != "j")
            {
                CardObj.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
                CardObj.GetComponent<CardController>().wildorNot = true;
            }
            else
            {
                CardObj.GetComponent<CardController>().wildorNot = false;
            }
        }
        /// <summary>
        /// Needs at least one group holding at least one card, because the last card of the last
        /// group gives pickTarget; an empty card_group_list or an empty last group throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal void AddCardInGroupListWhenPick()
        {
            pickTarget = PlayerController.Inst.card_group_list[PlayerController.Inst.card_group_list.Count - 1][PlayerController.Inst.card_group_list[PlayerController.Inst.card_group_list.Count - 1].Count - 1].gameObject.transform.position;

            List<CardController> temp = PlayerController.Inst.card_group_list[PlayerController.Inst.card_group_list.Count - 1];
            // The picked card always joins the last, rightmost group.
            temp.Add(ExtraCard.GetComponent<CardController>());
            PlayerController.Inst.card_group_list[PlayerController.Inst.card_group_list.Count - 1] = temp;
                CardArrangementWhenPick();
        }
       
        /// <summary>
        /// Relays the whole hand right after a pick. It clears RummyGS.Inst.SelectedCard and raises
        /// both reset events before the layout, then gives each card a target x through
        /// MoveCardWhenArrage and a sorting order.
        /// </summary>
        void CardArrangementWhenPick()
        {
            // A freshly created CardController is passed as the event argument, not a card from
            // the hand.
            OnResetDragCard(new CardController());
            List<List<CardController>> updateList = PlayerController.Inst.card_group_list;
            RummyGS.Inst.SelectedCard.Clear();
            RummyGS.Inst.SelectedCard = new List<CardController>();
            // CardArranging is set true here; no method in this class sets it back to false.
            RummyGS.Inst.CardArranging = true;
            OnResetNormalCard();
            int totalcard = PlayerController.Inst.ReturnCardCount(updateList);
            int groupcount = updateList.Count;
            int calculationCount = totalcard - groupcount;
            // t is the step between cards inside a group: the width left after one full card per
            // group and 5 units per gap between groups, spread over the remaining cards. With
            // TotalWidth 1200, cardWidth 120 and 14 cards in 4 groups, t = (1200 - (480 + 15)) /
            // 10 = 70.5, and centers run from 60 to 60 + 10 x 70.5 + 3 x 125 = 1140, so the last
            // card's right edge meets TotalWidth.
            float t = (RummyGS.Inst.TotalWidth - (groupcount * RummyGS.Inst.cardWidth + (((updateList.Count - 1) * 5)))) / calculationCount;
            float xVal = RummyGS.Inst.cardWidth / 2f;
            float widCal = RummyGS.Inst.cardWidth;

            for (int i = 0; i < updateList.Count; i++)
            {
                for (int j = 0; j < updateList[i].Count; j++)
                {
                    updateList[i][j].GetComponent<CardController>().MoveCardWhenArrage(new Vector3(xVal, 0.0f, 0), false);
                    // Orders restart at 2 in every group and rise to the right, so each card is
                    // drawn over its left neighbour and every hand card stays above ExtraCard's
                    // -1.
                    updateList[i][j].GetComponent<RectTransform>().GetComponent<UnityEngine.Canvas>().sortingOrder = (j + 1) + 1;
                    xVal = xVal + t;
                }
                // After a group the last step is undone and a full card width plus 5 is added, so
                // the next group's first card sits cardWidth + 5 to the right of the previous
                // group's last card.
                xVal = xVal + widCal - t + 5f;
            }
            ExtraCard.GetComponent<UnityEngine.Canvas>().sortingOrder = -1;

        }
        /// <summary>
        /// Decides what a released drag means from where drag_rect ends up, tested in this order.
        /// Over another hand card it is reinserted there. Over the open deck it is discarded when
        /// allowed, and over the finish slot it is moved there in CardDiscard. Otherwise, or when
        /// the action is not allowed, it slides back to targetPos and the hand is relaid after 0.2
        /// s.
        /// </summary>
        internal IEnumerator CheckOverLapLogic(RectTransform drag_rect, Vector3 targetPos)
        {
            // Hand size is read once, before anything moves; a discard needs more than 13, meaning
            // the player has picked this turn.
            int count = PlayerController.Inst.ReturnCardCount(PlayerController.Inst.card_group_list);
            if (CheckCardGroupingOverLap(drag_rect))
            {
                for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
                {
                    for (int j = 0; j < PlayerController.Inst.card_group_list[i].Count; j++)
                    {
                        // Names are compared so that the dragged card is never matched against
                        // itself.
                        if (rectOverlaps(PlayerController.Inst.card_group_list[i][j].GetComponent<RectTransform>(), drag_rect) && PlayerController.Inst.card_group_list[i][j].gameObject.name != drag_rect.gameObject.name)
                        {
                            RemoveFromListAndAddIndex(PlayerController.Inst.card_group_list[i][j].GetComponent<RectTransform>(), drag_rect);
                            break;
                         }
                    }
                }
            }
            else if(CheckCardOpenDeckOverLap(drag_rect))
            {
                // DiscardName is stored first because OnButtonClick("Discard") reads it, and that
                // case repeats the state and size checks before sending.
                if(PlayerController.Inst._gameState.Equals(GameState.CardDiscard) && count > 13)
                {
                    DiscardName = drag_rect.gameObject.GetComponent<CardController>().name;
                   OnButtonClick("Discard");
                }else
                {
                    // Both cases show the same hint before the card goes back; in any other state
                    // it goes back silently.
                    if (PlayerController.Inst._gameState.Equals(GameState.CardDiscard) && count == 13)
                    {
                        StartCoroutine(PlayingUI.Inst.ShowAlertMsg("Please pick-up card first", 200, 3f, true));
                    }
                    if (PlayerController.Inst._gameState.Equals(GameState.CardPick))
                    {
                        StartCoroutine(PlayingUI.Inst.ShowAlertMsg("Please pick-up card first", 200, 3f, true));
                    }
                     // The tween takes 0.1 s and the wait 0.2 s, so the card is at rest when
                     // CardArrangement relays the hand.
                     RummyGS.Inst.CardArranging = true;
                iTween.MoveTo(drag_rect.gameObject, iTween.Hash("position", targetPos, "time", 0.1f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.2f);
                PlayerController.Inst.CardArrangement();
                }
               
            }
            else if(CheckCardFinishOverLap(drag_rect))
            {
               // Unlike a discard, this only needs CardDiscard, not more than 13 cards. The
               // confirmation popup opens after the card reaches the slot, and FinishcardName is
               // the name the Finish case of OnButtonClick sends.
               if(PlayerController.Inst._gameState.Equals(GameState.CardDiscard))
                {
                    FinishcardName = drag_rect.gameObject.GetComponent<CardController>().name;
                    
                    yield return StartCoroutine(CardMoveToFinishSlot(FinishcardName));
                    PlayingUI.Inst.ShowFinishConfirmPopup();
                 }
                else
                {
                      iTween.MoveTo(drag_rect.gameObject, iTween.Hash("position", targetPos, "time", 0.1f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.2f);
                    PlayerController.Inst.CardArrangement();
                }
            }
            else
            {
                // Dropped on nothing: besides sliding back, the whole selection is cleared.
                iTween.MoveTo(drag_rect.gameObject, iTween.Hash("position", targetPos, "time", 0.1f, "easetype", iTween.EaseType.linear));
                DisableCardSelction();
                yield return new WaitForSeconds(0.2f);
                PlayerController.Inst.CardArrangement();
            }
            yield return new WaitForSeconds(0);
        }
        /// <summary>
        /// Clears SelectedCard and then replaces it with a new empty list, so code still holding
        /// the old list sees it emptied, then raises ResetNormalCard.
        /// </summary>
        void DisableCardSelction()
        {
            RummyGS.Inst.SelectedCard.Clear();
            RummyGS.Inst.SelectedCard = new List<CardController>();
            OnResetNormalCard();
        }
        /// <summary>
        /// Moves a hand card into the finish slot locally. The copy flies there, the card leaves
        /// card_group_list, the hand objects are rebuilt from the remaining names and the slot
        /// shows the card. Nothing happens if no hand card has that name.
        /// </summary>
        IEnumerator CardMoveToFinishSlot(string finishCardName)
        {
                 CardController _card = FindGroupcardForName(finishCardName);
            if(_card != null)
            {
                string backName = RummyGS.Inst.retruncardname(finishCardName);
                // Sorting order -1 sends the real card behind the others while its copy flies.
                _card.GetComponent<Canvas>().sortingOrder = -1;
                yield return StartCoroutine(pickCardAndPutCard_Animation(_card.gameObject.transform.position, PlayerController.Inst.finishCard.gameObject.transform.position, new Vector3(1, 1, 1), Vector3.one, backName, false, backName, true, false));
                // Only the outer list is copied; the inner groups are shared with card_group_list,
                // so the removals below also edit the live groups.
                List<List<CardController>> updatedList = new List<List<CardController>>(PlayerController.Inst.card_group_list);
                for (int i = 0; i < updatedList.Count; i++)
                {
                    for (int j = 0; j < updatedList[i].Count; j++)
                    {
                        if (updatedList[i][j].name.Equals(finishCardName))
                        {
                            // Every entry with the name is removed, and canSendGroping is cleared
                            // when a card leaves the hand this way.
                            canSendGroping = false;
                            updatedList[i].Remove(updatedList[i][j]);
                        }
                    }
                }
                // Empty groups are dropped. If two or more groups hold a single card, those cards
                // merge into one group at the end: [[a, b, c], [d], [e]] becomes [[a, b, c], [d,
                // e]], while a lone single-card group stays where it is.
                updatedList.RemoveAll(a => a.Count == 0);
                var trmpCardList = updatedList.FindAll(a => a.Count == 1);
                if (trmpCardList.Count > 1)
                {
                    updatedList.RemoveAll(a => a.Count == 1);
                    List<CardController> trmpList = new List<CardController>();
                    for (int i = 0; i < trmpCardList.Count; i++)
                    {
                        for (int j = 0; j < trmpCardList[i].Count; j++)
                        {
                            trmpList.Add(trmpCardList[i][j]);
                        }
                    }
                    if(trmpList.Count > 1)
                    {
                        updatedList.Add(trmpList);
                    }
                }
                // The new grouping is kept as names, and the hand objects are looked up by these
                // names again once they have been reassigned below.
                List<List<string>> NameList = new List<List<string>>();
                for (int i = 0; i < updatedList.Count; i++)
                {
                    List<string> innerNameList = new List<string>();
                    for (int j = 0; j < updatedList[i].Count; j++)
                    {
                        innerNameList.Add(updatedList[i][j].name);
                    }
                    NameList.Add(innerNameList);
                }
                // ChangeCardPositionDiscardTime reads _myCardList, so UpdateMainCardList must run
                // first; SetThirteenCard runs between them.
                UpdateMainCardList(NameList);
                PlayerController.Inst.SetThirteenCard();
                ChangeCardPositionDiscardTime();
                List<List<CardController>> Temp1 = new List<List<CardController>>();
                for (int i = 0; i < NameList.Count; i++)
                {
                    List<CardController> _tempName = new List<CardController>();
                    for(int j = 0;j < NameList[i].Count;j++)
                    {

                        // Groups are rebuilt from my13Card objects matched by name, in NameList
                        // order.
                        var trmpCard = PlayerController.Inst.my13Card.Find(a => a.name.Equals(NameList[i][j]));
                        _tempName.Add(trmpCard);
                    }
                
                    Temp1.Add(_tempName);
                }
                // The old group list is cleared and replaced by Temp1 before the hand is relaid.
                PlayerController.Inst.card_group_list.Clear();
                PlayerController.Inst.card_group_list = new List<List<CardController>>();
                PlayerController.Inst.card_group_list = Temp1;
                PlayerController.Inst.CardArrangement();
                // ExtraCard is detached from MyCards and drawn behind everything until the next
                // pick reparents it.
                ExtraCard.transform.parent = null;
                ExtraCard.GetComponent<UnityEngine.Canvas>().sortingOrder = -1;
                PlayerController.Inst.finishCard.transform.localScale = Vector3.one;
                // Sets the slot sprite and data and marks it filled; OnTimeOutThrowCard checks
                // that flag and returns the card to the hand.
                SetOtherCard(finishCardName, PlayerController.Inst.finishCard, CardType.Finish);
            }
        }
        /// <summary>
        /// Reinserts a dragged card beside the card it was dropped on. The dragged card is first
        /// removed by name from every group, empty groups are dropped and several single-card
        /// groups are merged. Only then are the target's group and position found, so the indices
        /// match the cleaned list.
        /// </summary>
        void RemoveFromListAndAddIndex(RectTransform addindex, RectTransform drag_rect)
        {
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                for (int j = 0; j < PlayerController.Inst.card_group_list[i].Count; j++)
                {
                    if (PlayerController.Inst.card_group_list[i][j].name.Equals(drag_rect.transform.GetComponent<CardController>().name))
                    {
                        PlayerController.Inst.card_group_list[i].Remove(PlayerController.Inst.card_group_list[i][j]);
                    }
                }
            }
            PlayerController.Inst.card_group_list.RemoveAll(a => a.Count == 0);
            var trmplist = PlayerController.Inst.card_group_list.FindAll(b => b.Count == 1);
            if (trmplist.Count > 1)
            {
                PlayerController.Inst.card_group_list.RemoveAll(a => a.Count == 1);
                List<CardController> trmpCard = new List<CardController>();
                for (int i = 0; i < trmplist.Count; i++)
                {
                    for (int j = 0; j < trmplist[i].Count; j++)
                    {
                        trmpCard.Add(trmplist[i][j]);
                    }
                }
                if (trmpCard.Count > 0)
                {
                    PlayerController.Inst.card_group_list.Add(trmpCard);
                }
            }
            // TmpIndex is the position inside the group and TmpIndex2 the group index; both stay 0
            // if the target is not found, which puts the card into the first group near its front.
            int TmpIndex = 0;
            int TmpIndex2 = 0;
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                for (int j = 0; j < PlayerController.Inst.card_group_list[i].Count; j++)
                {
                    if (PlayerController.Inst.card_group_list[i][j].name.Equals(addindex.transform.GetComponent<CardController>().name))
                    {
                        TmpIndex = j;
                        TmpIndex2 = i;
                        break;
                    }
                }
            }
            // Dropped left of the target, the card goes in at the target's index minus one,
            // clamped at 0; dropped right of it, just after it, or appended when the target is
            // last. In group [a, b, c], dropping x left of c gives [a, x, b, c], and dropping it
            // right of b gives [a, b, x, c].
            if (drag_rect.anchoredPosition.x < addindex.anchoredPosition.x)
            {
                int indexV = (TmpIndex - 1);
                indexV = indexV < 0 ? 0 : indexV;
                PlayerController.Inst.card_group_list[TmpIndex2].Insert(indexV, drag_rect.GetComponent<CardController>());
            }
            else
            {
                if (TmpIndex + 1 < PlayerController.Inst.card_group_list[TmpIndex2].Count)
                {
                    PlayerController.Inst.card_group_list[TmpIndex2].Insert(TmpIndex + 1, drag_rect.GetComponent<CardController>());
                }
                else
                {
                    PlayerController.Inst.card_group_list[TmpIndex2].Add(drag_rect.GetComponent<CardController>());
                }
            }
            PlayerController.Inst.CardArrangement();
        }
        /// <summary>
        /// Same steps as RemoveFromListAndAddIndex: the dragged card is taken out by name, groups
        /// are cleaned and singles merged, then it is inserted beside rectToReplce by comparing
        /// anchored x.
        /// </summary>
        internal void RemoveCardFromOldGroupAndAddInNewGroup(RectTransform rectToReplce, RectTransform dragRect)
        {
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                for (int j = 0; j < PlayerController.Inst.card_group_list[i].Count; j++)
                {
                    if (PlayerController.Inst.card_group_list[i][j].name.Equals(dragRect.GetComponent<CardController>().name))
                    {
                        PlayerController.Inst.card_group_list[i].Remove(PlayerController.Inst.card_group_list[i][j]);
                    }
                }
            }
            PlayerController.Inst.card_group_list.RemoveAll(a => a.Count.Equals(0));
            List<List<CardController>> trmplist = new List<List<CardController>>();
            trmplist = PlayerController.Inst.card_group_list.FindAll(a => a.Count.Equals(1));
            if (trmplist.Count > 1)
            {
                PlayerController.Inst.card_group_list.RemoveAll(a => a.Count.Equals(1));
                List<CardController> trmpCard = new List<CardController>();
                for (int i = 0; i < trmplist.Count; i++)
                {
                    for (int j = 0; j < trmplist[i].Count; j++)
                    {
                        trmpCard.Add(trmplist[i][j]);
                    }
                }
                if (trmpCard.Count > 0)
                {
                    PlayerController.Inst.card_group_list.Add(trmpCard);
                }
            }
            // Here TmpIndex is the group index and TmpIndex2 the position in the group, the
            // reverse of RemoveFromListAndAddIndex.
            int TmpIndex = 0;
            int TmpIndex2 = 0;
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                for (int j = 0; j < PlayerController.Inst.card_group_list[i].Count; j++)
                {
                    if (PlayerController.Inst.card_group_list[i][j].name.Equals(rectToReplce.GetComponent<CardController>().name))
                    {
                        TmpIndex = i;
                        TmpIndex2 = j;
                        break;
                    }
                }
            }
            if (dragRect.anchoredPosition.x < rectToReplce.anchoredPosition.x)
            {
                int indexV = (TmpIndex2 - 1);
                indexV = indexV < 0 ? 0 : indexV;
                PlayerController.Inst.card_group_list[TmpIndex].Insert(indexV, dragRect.GetComponent<CardController>());
            }
            else
            {
                if ((TmpIndex2 + 1) < PlayerController.Inst.card_group_list[TmpIndex].Count)
                {
                    PlayerController.Inst.card_group_list[TmpIndex].Insert(TmpIndex2 + 1, dragRect.GetComponent<CardController>());
                }
                else
                {
                    PlayerController.Inst.card_group_list[TmpIndex].Add(dragRect.GetComponent<CardController>());
                }
            }
            PlayerController.Inst.CardArrangement();
        }
        /// <summary>
        /// Calls the two-argument Overlaps with true as the second argument; CheckCardFinishOverLap
        /// and CheckCardOpenDeckOverLap use the one-argument form.
        /// </summary>
        bool rectOverlaps(RectTransform rectTrans1, RectTransform rectTrans2)
        {
            bool overLaps = false;
            if (rectTrans1.Overlaps(rectTrans2, true))
            {
                overLaps = true;
            }
            return overLaps;
        }
        /// <summary>
        /// True when the dragged card's rect overlaps the finish slot; CheckOverLapLogic tests this
        /// only after the hand and open-deck tests are false.
        /// </summary>
        internal bool CheckCardFinishOverLap(RectTransform drag_rect)
        {
            bool overLap = false;
            if (drag_rect.Overlaps(PlayerController.Inst.finishCard.transform.GetComponent<RectTransform>()))
            {
                overLap = true;
            }
            return overLap;
        }
        internal bool CheckCardOpenDeckOverLap(RectTransform drag_rect)
        {
            bool overLap = false;
            if (drag_rect.Overlaps(PlayerController.Inst.openCard.transform.GetComponent<RectTransform>()))
            {
                overLap = true;
            }
            return overLap;
        }
        /// <summary>
        /// True once any hand card other than the dragged one overlaps it. The break ends only the
        /// current group's loop and later groups are still scanned, which cannot turn a true result
        /// back to false.
        /// </summary>
        internal bool CheckCardGroupingOverLap(RectTransform drag_rect)
        {
            bool overLap = false;
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                for (int j = 0; j < PlayerController.Inst.card_group_list[i].Count; j++)
                {
                    if (PlayerController.Inst.card_group_list[i][j].GetComponent<RectTransform>().Overlaps(drag_rect, true) && PlayerController.Inst.card_group_list[i][j].gameObject != drag_rect.gameObject)
                    {
                        overLap = true;
                        break;
                    }
                }
            }
            return overLap;
        }
        //button click Event
        public void OnClickDiscardBtn()
        {
             RummySoundManager.Inst.OnClickBtnSound();
            // In tutorial mode only the UserSelectCardForThrow step reacts. The step advances, the
            // turn passes, the tutorial throws the first selected card, its hint hand is destroyed
            // and the robot timer starts; SelectedCard must not be empty here.
            if(GameManager.Inst._gameMode.Equals(GameModeType.Tutorial))
            {
                if (GameTutoriall.Inst._gameStep.Equals(GameStep.UserSelectCardForThrow))
                {
                    GameTutoriall.Inst._gameStep = GameStep.UserThrowCard;
                    PlayerController.Inst._gameState = GameState.TurnPass;
                    GameTutoriall.Inst.ThrowCard(false, 0, RummyGS.Inst.SelectedCard[0].name);
                    GameTutoriall.Inst.SetInstruction("Waiting For opponent Turn !");
                    Destroy(GameObject.Find("DiscardBtnHand"));
                    StartCoroutine(GameTutoriall.Inst.StartTimerForRobot());
                }
            }
            else
            {
                // Live play needs exactly one selected card and CardDiscard; the Discard case of
                // OnButtonClick also checks that the hand has more than 13 cards.
                if (RummyGS.Inst.SelectedCard.Count == 1 && PlayerController.Inst._gameState.Equals(GameState.CardDiscard))
                {
                    DiscardName = RummyGS.Inst.SelectedCard[0].name;
                    OnButtonClick("Discard");
                }
            }
        }
        public void OnClickFinishBtn()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            if(GameManager.Inst._gameMode.Equals(GameModeType.Tutorial))
            {
                // Tutorial finish reacts only at UserSelectCardForFinish and hands the first
                // selected card to the tutorial as a finish throw.
                if (GameTutoriall.Inst._gameStep.Equals(GameStep.UserSelectCardForFinish))
                {
                    GameTutoriall.Inst.ThrowCard(true, 0, RummyGS.Inst.SelectedCard[0].name);
                    Destroy(GameObject.Find("FinishBtnHand"));
                    StartCoroutine(GameTutoriall.Inst.ShowInstructionForAllGroupCard());
                }
            }
            else
            {
                // The move to the slot is started without waiting, so the confirmation popup opens
                // while the card is still in flight.
                if (RummyGS.Inst.SelectedCard.Count == 1 && PlayerController.Inst._gameState.Equals(GameState.CardDiscard))
                {
                    FinishcardName = RummyGS.Inst.SelectedCard[0].name;

                    StartCoroutine(CardMoveToFinishSlot(FinishcardName));
                    PlayingUI.Inst.ShowFinishConfirmPopup();
                }
            }
               
        }
        /// <summary>
        /// Routes UI buttons by a name string; an unknown name only plays the click sound.
        /// </summary>
        public void OnButtonClick(string name)
         {
            RummySoundManager.Inst.OnClickBtnSound();
            switch (name)
            {
                case "Discard":
                    {
                        int count = PlayerController.Inst.ReturnCardCount(PlayerController.Inst.card_group_list);
                        // State and size are checked again because both drops and the discard
                        // button end up here. TurnPass is set before sending, so a second call
                        // fails the check and sends nothing more.
                        if (PlayerController.Inst._gameState.Equals(GameState.CardDiscard) && count > 13)
                        {
                            PlayerController.Inst._gameState = GameState.TurnPass;
                            RummyGS.Inst.CardArranging = true;
                            SocketHendler.Inst.SendData(SocketEventManager.Inst.DSCRD(DiscardName));
                        }
                        break;
                    }
                case "Group":
                    {
                        // In tutorial mode grouping works only at the UserPickCardFromOpenDeck
                        // step, which it advances; live play groups whenever the button is
                        // pressed.
                        if (GameManager.Inst._gameMode.Equals(GameModeType.Tutorial))
                        {
                            if (GameTutoriall.Inst._gameStep == GameStep.UserPickCardFromOpenDeck)
                            {
                                GameTutoriall.Inst._gameStep = GameStep.UserGroupedCard;
                                Destroy(GameObject.Find("GroupBtnHand"));
                                StartCoroutine(GameTutoriall.Inst.HightLightFinishCard());
                                SetCardGroup();
                            }
                        }
                        else
                        {
                            SetCardGroup();
                        }                      
                        break;
                    }
                case "Finish":
                    {
                        // No state check here; the name comes from the last drop onto the finish
                        // slot or the last finish button press.
                        RummyGS.Inst.CardArranging = true;
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.FNS(FinishcardName));
                        break;
                    }
                case "Declare":
                    {
                        if (GameManager.Inst._gameMode.Equals(GameModeType.Tutorial))
                        {
                            Destroy(GameObject.Find("DeclareBtnHand"));
                            GameTutoriall.Inst.OnclickDeclareButton();
                        }
                        else
                        {
                            PlayingPopUp.Inst.SetDeclarePopUp();
                        }
                        break;
                    }
                case "Drop":
                    {
                        // Dropping is offered only during CardPick, before a card has been taken
                        // this turn.
                        if (PlayerController.Inst._gameState.Equals(GameState.CardPick))
                        {
                            PlayingPopUp.Inst.SetDropPopUp();
                        }
                        break;
                    }
                case "Short":
                    {
                        if (GameManager.Inst._gameMode.Equals(GameModeType.Tutorial))
                        {
                            // Sorting goes to the tutorial in tutorial mode and to
                            // OnClickShortButton otherwise.
                            GameTutoriall.Inst.OnClickShortButton();
                        }
                        else
                        {
                            OnClickShortButton();
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// For the seat in si, stops its timer, resets its seat view, labels it DECLARED and shows
        /// chips from data. If that seat's user id is the local user's, buttons are hidden, game
        /// and user states become Declare, popups close, the declare label is hidden and the hand
        /// is relaid.
        /// </summary>
        internal void OnReceiveDeclare(JSONObject data)
        {
            int si = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            string userid = "";
            for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
            {
                if (si.Equals(PlayerController.Inst.playerList[i]._playerDetails.seatIndex))
                {
                    userid = PlayerController.Inst.playerList[i]._playerDetails.userId;
                    PlayerController.Inst.playerList[i].StopAndHideTimer();
                    PlayerController.Inst.playerList[i].ResetSitHere();
                    PlayerController.Inst.playerList[i].ShowDropViewLable(Vector3.one, "DECLARED");
                    PlayerController.Inst.playerList[i].ShowChipsToCut(data);
                }
            }
            if(userid.Equals(GameManager.Inst._userProfile.UserId))
            {
                PlayingUI.Inst.HideAllBtnForNewRound();
                PlayerController.Inst._gameState = GameState.Declare;
                PlayingPopUp.Inst.ClosePopUp();
                PlayerController.Inst._userStatus = UserStatus.Declare;
                Debug.LogError("ShowDeclareLable::OnReceiveDeclare");
                PlayingUI.Inst.ShowDeclareLable(Vector3.zero, "");
                PlayerController.Inst.CardArrangement();
            }
        }
        /// <summary>
        /// Hides the sort button, sends SORT and clears canSortBtnVisible, then regroups the hand
        /// by type, relays it and clears the selection. The discard and finish buttons are hidden
        /// since no card is selected any more.
        /// </summary>
        internal void OnClickShortButton()
        {
            PlayingUI.Inst.ShowShortBtn(Vector3.zero);
            SocketHendler.Inst.SendData(SocketEventManager.Inst.SORT());
            GameManager.Inst.canSortBtnVisible = false;
            NewSetCardTypeWise();
            PlayerController.Inst.CardArrangement();
            //UI btn show / hide
            ResetSelectedCard();
            PlayingUI.Inst.ShowDiscardBtn(Vector3.zero);
            PlayingUI.Inst.ShowFinishBtn(Vector3.zero);
        }
        /// <summary>
        /// Rebuilds card_group_list as one group per card type. All cards are flattened and
        /// bucketed by type f, k, l, c and j, each bucket sorted by number ascending, empty buckets
        /// dropped and the rest ordered largest first. Five k, four f, three c and one j give [k
        /// x5], [f x4], [c x3], [j]. List.Sort is not stable, so buckets of equal size can come out
        /// in either order.
        /// </summary>
        internal void NewSetCardTypeWise()
        {
            List<List<CardController>> _cardGroupList = new List<List<CardController>>();
            // _cardGroupList refers to the live list, not a copy; it is only read before the final
            // replacement.
            _cardGroupList = PlayerController.Inst.card_group_list;
            List<CardController> updatedList = new List<CardController>();
            for (int i = 0; i < _cardGroupList.Count; i++)
            {
                for (int j = 0; j < _cardGroupList[i].Count; j++)
                {
                    updatedList.Add(_cardGroupList[i][j]);
                }
            }

            #region SORT

            List<List<CardController>> updatedCardGroupList = new List<List<CardController>>();

            List<CardController> tempWildCardList = new List<CardController>();

            List<CardController> spadeList = updatedList.FindAll(a => a.type.Equals("f"));
            List<CardController> heartList = updatedList.FindAll(a => a.type.Equals("k"));
            List<CardController> diamondList = updatedList.FindAll(a => a.type.Equals("l"));
            List<CardController> clubList = updatedList.FindAll(a => a.type.Equals("c"));
            tempWildCardList = updatedList.FindAll(a => a.type.Equals("j"));

            spadeList.Sort((a, b) => a.number.CompareTo(b.number));
            heartList.Sort((a, b) => a.number.CompareTo(b.number));
            diamondList.Sort((a, b) => a.number.CompareTo(b.number));
            clubList.Sort((a, b) => a.number.CompareTo(b.number));
            tempWildCardList.Sort((a, b) => a.number.CompareTo(b.number));


            if (spadeList.Count > 0)
            {
                updatedCardGroupList.Add(spadeList);
            }
            if (heartList.Count > 0)
            {
                updatedCardGroupList.Add(heartList);
            }
            if (diamondList.Count > 0)
            {
                updatedCardGroupList.Add(diamondList);
            }
            if (clubList.Count > 0)
            {
                updatedCardGroupList.Add(clubList);
            }
            if (tempWildCardList.Count > 0)
            {
                updatedCardGroupList.Add(tempWildCardList);
            }
            updatedCardGroupList.Sort((a, b) => b.Count.CompareTo(a.Count));

            List<List<string>> nameList = new List<List<string>>();
            for (int i = 0; i < updatedCardGroupList.Count; i++)
            {
                List<string> listName = new List<string>();
                for (int j = 0; j < updatedCardGroupList[i].Count; j++)
                {
                    listName.Add(updatedCardGroupList[i][j].name);
                }
                nameList.Add(listName);
            }
            #endregion
            // Names map back to the same CardController objects from the flattened list, so the
            // result holds the same cards in new groups.
            List<List<CardController>> Temp1 = new List<List<CardController>>();
            for (int i = 0; i < nameList.Count; i++)
            {
                List<CardController> _tempName = new List<CardController>();
                for (int j = 0; j < nameList[i].Count; j++)
                {
                    var trmpCard = updatedList.Find(a => a.name.Equals(nameList[i][j]));
                    _tempName.Add(trmpCard);
                }
                Temp1.Add(_tempName);
            }
            PlayerController.Inst.card_group_list.Clear();
            PlayerController.Inst.card_group_list = new List<List<CardController>>();
            PlayerController.Inst.card_group_list = Temp1;
        }

        /// <summary>
        /// Builds the declare packet from the current groups. Each group goes to the first category
        /// it passes, in the order pure sequence, impure sequence, set, and otherwise dwd, so a
        /// pure run is never also listed as impure.
        /// </summary>
        internal JSONObject SetDeclareList()
        {
            List<List<CardController>> pure = new List<List<CardController>>();
            List<List<CardController>> seq = new List<List<CardController>>();
            List<List<CardController>> set = new List<List<CardController>>();
            List<List<CardController>> dwd = new List<List<CardController>>();
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                if (CheckPureSequence(PlayerController.Inst.card_group_list[i]))
                {
                    pure.Add(PlayerController.Inst.card_group_list[i]);
                }
                else if (CheckImpureSequence(PlayerController.Inst.card_group_list[i]))
                {
                    seq.Add(PlayerController.Inst.card_group_list[i]);
                }
                else if (CheckSet(PlayerController.Inst.card_group_list[i]))
                {
                    set.Add(PlayerController.Inst.card_group_list[i]);
                }
                else
                {
                    dwd.Add(PlayerController.Inst.card_group_list[i]);
                }
            }

            List<List<string>> pureNamelist = new List<List<string>>();

            if (pure.Count > 0)
            {
                for (int i = 0; i < pure.Count; i++)
                {
                    List<string> innerlist = new List<string>();
                    for (int j = 0; j < pure[i].Count; j++)
                    {
                        innerlist.Add(pure[i][j].name);
                    }
                    pureNamelist.Add(innerlist);
                }
            }
            JSONObject pureObj = new JSONObject(JSONObject.Type.ARRAY);
            for (int i = 0; i < pureNamelist.Count; i++)
            {
                JSONObject innerPureObj = new JSONObject(JSONObject.Type.ARRAY);
                for (int j = 0; j < pureNamelist[i].Count; j++)
                {
                    innerPureObj.Add(pureNamelist[i][j]);
                }
                pureObj.Add(innerPureObj);
            }

            List<List<string>> seqNamelist = new List<List<string>>();

            if (seq.Count > 0)
            {
                for (int i = 0; i < seq.Count; i++)
                {
                    List<string> innerlist = new List<string>();
                    for (int j = 0; j < seq[i].Count; j++)
                    {
                        innerlist.Add(seq[i][j].name);
                    }
                    seqNamelist.Add(innerlist);
                }
            }
            JSONObject seqObj = new JSONObject(JSONObject.Type.ARRAY);


            for (int i = 0; i < seqNamelist.Count; i++)
            {
                JSONObject innerSeqObj = new JSONObject(JSONObject.Type.ARRAY);
                for (int j = 0; j < seqNamelist[i].Count; j++)
                {
                    innerSeqObj.Add(seqNamelist[i][j]);
                }
                seqObj.Add(innerSeqObj);
            }


            List<List<string>> setNamelist = new List<List<string>>();

            if (set.Count > 0)
            {
                for (int i = 0; i < set.Count; i++)
                {
                    List<string> innerlist = new List<string>();
                    for (int j = 0; j < set[i].Count; j++)
                    {
                        innerlist.Add(set[i][j].name);
                    }
                    setNamelist.Add(innerlist);
                }
            }
            JSONObject setObj = new JSONObject(JSONObject.Type.ARRAY);
            for (int i = 0; i < setNamelist.Count; i++)
            {
                JSONObject innerSetObj = new JSONObject(JSONObject.Type.ARRAY);
                for (int j = 0; j < setNamelist[i].Count; j++)
                {
                    innerSetObj.Add(setNamelist[i][j]);
                }
                setObj.Add(innerSetObj);
            }

            List<List<string>> dwdNamelist = new List<List<string>>();
            if (dwd.Count > 0)
            {

                for (int i = 0; i < dwd.Count; i++)
                {
                    List<string> innerlist = new List<string>();
                    for (int j = 0; j < dwd[i].Count; j++)
                    {
                        innerlist.Add(dwd[i][j].name);
                    }
                    dwdNamelist.Add(innerlist);
                }
            }
            // Unlike the other three, dwd is a flat array of names with no inner array per group.
            JSONObject dwdObj = new JSONObject(JSONObject.Type.ARRAY);
            for (int i = 0; i < dwdNamelist.Count; i++)
            {
                for (int j = 0; j < dwdNamelist[i].Count; j++)
                {
                    dwdObj.Add(dwdNamelist[i][j]);
                }
            }
            // Result shape:
            // {"en":"DECL","data":{"dCards":{"pure":[[...]],"seq":[[...]],"set":[[...]],"dwd":[...]}}}.
            JSONObject dcrle = new JSONObject();
            JSONObject data = new JSONObject();
            JSONObject _dCards = new JSONObject();
            dcrle.AddField("en", "DECL");
            _dCards.AddField("pure", pureObj);
            _dCards.AddField("seq", seqObj);
            _dCards.AddField("set", setObj);
            _dCards.AddField("dwd", dwdObj);
            data.AddField("dCards", _dCards);
            dcrle.AddField("data", data);
            return dcrle;
        }
        /// <summary>
        /// Makes the selected cards a new group at the far left. If the sort button still shows, it
        /// is hidden and SORT is sent first. The selected cards are removed from every group, empty
        /// groups are dropped and several single-card groups merged, and the selection, sorted by
        /// number, is inserted at index 0. With [[a, b, c], [d, e]] and b and d selected, the
        /// result is [[b, d], [a, c], [e]] when b's number is lower.
        /// </summary>
        void SetCardGroup()
        {
            // A positive x scale means the sort button is showing.
            if (PlayingUI.Inst.ShortBtn.GetComponent<RectTransform>().localScale.x > 0)
            {
                GameManager.Inst.canSortBtnVisible = false;
                SocketHendler.Inst.SendData(SocketEventManager.Inst.SORT());
                PlayingUI.Inst.ShowShortBtn(Vector3.zero);
            }
            for (int i = 0; i < RummyGS.Inst.SelectedCard.Count; i++)
            {
                for (int j = 0; j < PlayerController.Inst.card_group_list.Count; j++)
                {
                    PlayerController.Inst.card_group_list[j].Remove(RummyGS.Inst.SelectedCard[i]);
                }
            }
            PlayerController.Inst.card_group_list.RemoveAll(a => a.Count.Equals(0));
            var trmpCardList = new List<List<CardController>>();
            trmpCardList = PlayerController.Inst.card_group_list.FindAll(a => a.Count.Equals(1));
            print("trmpCardCount>>>>>>>" + trmpCardList.Count);
            if (trmpCardList.Count > 1)
            {
                PlayerController.Inst.card_group_list.RemoveAll(a => a.Count.Equals(1));
                List<CardController> trmpList = new List<CardController>();
                for (int i = 0; i < trmpCardList.Count; i++)
                {
                    for (int j = 0; j < trmpCardList[j].Count; j++)
                    {
                        trmpList.Add(trmpCardList[i][j]);
                    }
                }
                if (trmpList.Count > 0)
                {
                    PlayerController.Inst.card_group_list.Add(trmpList);
                }
            }
            List<CardController> _groupList = new List<CardController>();
            for (int i = 0; i < RummyGS.Inst.SelectedCard.Count; i++)
            {
                _groupList.Add(RummyGS.Inst.SelectedCard[i]);
            }
            _groupList.Sort((a, b) => a.number.CompareTo(b.number));
            PlayerController.Inst.card_group_list.Insert(0, _groupList);
            PlayerController.Inst.CardArrangement();
        }
        /// <summary>
        /// Handles a finish by any player. The card is thrown with finish and afterFinish both
        /// true, so it flies to the finish slot without being pushed onto DiscardedCardList. The
        /// state becomes Finish, open panels close and each seat listed in asi is labeled
        /// DECLARING. If the local seat is in asi, the declare label and a declare timer of t
        /// seconds start.
        /// </summary>
        internal void OnReceiveFinishCard(JSONObject data)
        {
            RummySoundManager.Inst.OnDeclare();
            print("<Color=red>On Recive Finish</Color>" + data.GetField("card").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            int si = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            string card = data.GetField("card").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            // InvariantCulture makes t parse with a dot as decimal separator whatever the device
            // locale.
            float t = float.Parse(data.GetField("t").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry), CultureInfo.InvariantCulture);
            string uid = data.GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            StartCoroutine(CardThrow(uid,si,card,true,true));
            PlayerController.Inst._gameState = GameState.Finish;
            JSONObject asiObj = new JSONObject(JSONObject.Type.ARRAY);
            asiObj = data.GetField("asi");

            // mysi is parsed from the same si field, so it always equals si.
            int mysi = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            PlayingUI.Inst.EnablePlayingBtn(false);
            PlayingPopUp.Inst.ClosePopUp();
            Settings.Inst.CloseSetting();
            GameInformation.Inst.OpenUi(Vector3.zero);
            GameSettingsSound.Inst.OpenUi(Vector3.zero);
            ReportAProlem.Inst.OpenUi(Vector3.zero);
            // Panels are closed by scale zero; WinningUi only when its object name is LastDeal.
            ErrorMessage.Inst.GetComponent<RectTransform>().localScale = Vector3.zero;
            if(WinningUi.Inst.name.Equals("LastDeal"))
            {
                WinningUi.Inst.OpenUi(Vector3.zero);
            }
            if (si.Equals(GameManager.Inst._userProfile.UserSeatIndex))
            {
                PlayerController.Inst.CardArrangement();
            }

            string userName = "";
            // userName becomes "You have" or "<name> has" only when the finishing seat si is
            // itself listed in asi, naming whoever holds that seat; otherwise it stays empty.
            for (int i = 0; i < asiObj.Count; i++)
            {
                var temp = int.Parse(asiObj[i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                for (int j = 0; j < PlayerController.Inst.playerList.Count; j++)
                {
                    if (temp.Equals(PlayerController.Inst.playerList[j]._playerDetails.seatIndex) && mysi.Equals(PlayerController.Inst.playerList[j]._playerDetails.seatIndex))
                    {
                        if (PlayerController.Inst.playerList[j]._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                        {
                            userName = "You have";
                            break;
                        }
                        else
                        {
                            userName = PlayerController.Inst.playerList[j]._playerDetails.userName + " has";
                            break;
                        }
                    }
                }
                for (int j = 0; j < PlayerController.Inst.playerList.Count; j++)
                {
                    if (temp.Equals(PlayerController.Inst.playerList[j]._playerDetails.seatIndex))
                    {
                        PlayerController.Inst.playerList[j].ResetSitHere();
                        PlayerController.Inst.playerList[j].ShowDropViewLable(Vector3.one, "DECLARING");
                    }
                }
                
            }
            // Any player whose first or secondary timer is running has both timers stopped.
            for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
            {
                if(PlayerController.Inst.playerList[i]._timerState.Equals(TimerState.SecondryTimerRunning) || PlayerController.Inst.playerList[i]._timerState.Equals(TimerState.Running))
                {
                    PlayerController.Inst.playerList[i].StopSecondaryTimer(PlayerController.Inst.playerList[i]._playerDetails.userId);
                    PlayerController.Inst.playerList[i].StopFirstTurnTimer();
                }
            }
            // Only a local seat found in asi gets the declare label, Finish status and the declare
            // timer.
            for (int i = 0; i < asiObj.Count; i++)
            {
                if (int.Parse(asiObj[i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry)).Equals(GameManager.Inst._userProfile.UserSeatIndex))
                {
                    PlayingUI.Inst.ShowDeclareLable(Vector3.one, userName);
                    PlayerController.Inst._userStatus = UserStatus.Finish;
                    StartCoroutine(StartDeclareTimer(t));
                }
            }
        }
        /// <summary>
        /// Starts the declare countdown only on the local user's allowed seat; the final yield only
        /// ends the coroutine a frame later.
        /// </summary>
        internal IEnumerator StartDeclareTimer(float declareTimer)
        {
            print("in the start timer for Declare");
            for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
            {
                if (PlayerController.Inst.playerList[i]._seatStatus.Equals(SeatStatus.Allowed))
                {
                    if (PlayerController.Inst.playerList[i]._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                    {
                        PlayerController.Inst.playerList[i].StartDeclareTimer(declareTimer);
                    }
                }
            }
            yield return new WaitForSeconds(0);
        }
        void HideLable()
        {
            Debug.LogError("ShowDeclareLable::HideLable");
            PlayingUI.Inst.ShowDeclareLable(Vector3.zero, "");
        }
        /// <summary>
        /// Handles a discard by any player. When cdd is false the card goes through CardThrow, with
        /// the finish field passed as afterFinish. When it is true the card is set straight onto
        /// the open slot and pushed onto DiscardedCardList, with no animation and no change to the
        /// hand.
        /// </summary>
        internal void OnReceiveDiscardCard(JSONObject data)
        {
             RummySoundManager.Inst.OnCard_DiscardSound();
            PlayingUI.Inst.ShowFinishBtn(Vector3.zero);
            PlayingUI.Inst.ShowDiscardBtn(Vector3.zero);
            print("<Color=red>On Recive Discard</Color>");
            int si = int.Parse(data.GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            string uid = data.GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            string card = data.GetField("card").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            // bool.Parse accepts true or false in any letter case and throws FormatException for
            // anything else.
            bool finiseh = bool.Parse(data.GetField("finish").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            bool iSDirectShoeCard = bool.Parse(data.GetField("cdd").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            Debug.LogError("iSDirectShoeCard>>>>>>>>>>>>>>>>" + iSDirectShoeCard);
            if (!iSDirectShoeCard)
            {
                StartCoroutine(CardThrow(uid, si, card, false, finiseh));
            }
            else
            {
                Debug.LogError("In the Direct Show>>>>>>");
                PlayerController.Inst.openCard.transform.localScale = Vector3.one;
                SetOtherCard(card, PlayerController.Inst.openCard, CardType.Open);
                DiscardedCardList.Add(card);
            }
        }
        void SetGameState()
        {
        }
        /// <summary>
        /// Shared throw routine for discards, timeouts and finishes. finish sends the card to the
        /// finish slot; afterFinish with finish false removes it from the hand without animation or
        /// slot update. For the local user the card leaves card_group_list and the hand is rebuilt
        /// by name; for others only the seat-to-slot animation plays.
        /// </summary>
        internal IEnumerator CardThrow(string userId, int sitIndex, string cardName, bool finish, bool afterFinish)
        {
            int userSitIndex = sitIndex;
            string cardname = cardName;
            string backName = RummyGS.Inst.retruncardname(cardname);
             // The push happens before any animation whenever afterFinish is false, including when
             // finish is true.
             if (!afterFinish)
            {
                DiscardedCardList.Add(cardname);
            }
            // A watching or standing user is handled as another player even when the id matches.
            if (userId == GameManager.Inst._userProfile.UserId && PlayerController.Inst._userStatus != UserStatus.Watching && PlayerController.Inst._userStatus!= UserStatus.StandUp)
            {
                CardController _card = FindGroupcardForName(cardname);
                // FindGroupcardForName falls back to a fresh CardController, which (made with
                // new) compares equal to null, so a card no longer in the hand is skipped.
                if (_card != null)
                {
                    _card.GetComponent<Canvas>().sortingOrder = -1;
                    if (finish)
                    {
                        yield return StartCoroutine(pickCardAndPutCard_Animation(_card.gameObject.transform.position, PlayerController.Inst.finishCard.gameObject.transform.position, new Vector3(1, 1, 1), Vector3.one, backName, false, backName, true, false));
                    }
                    else if (!afterFinish)
                    {
                        yield return StartCoroutine(pickCardAndPutCard_Animation(_card.gameObject.transform.position, PlayerController.Inst.openCard.gameObject.transform.position, new Vector3(1, 1, 1), Vector3.one, backName, false, backName, true, false));
                    }
                    // Shallow copy of the outer list: the groups are shared with card_group_list,
                    // so removing from them edits the live hand. Empty groups are then dropped and
                    // two or more single-card groups merged into one at the end, as in
                    // CardMoveToFinishSlot.
                    List<List<CardController>> updatedList = new List<List<CardController>>(PlayerController.Inst.card_group_list);
                    for (int i = 0; i < updatedList.Count; i++)
                    {
                        for (int j = 0; j < updatedList[i].Count; j++)
                        {
                            if (updatedList[i][j].name.Equals(cardname))
                            {
                                updatedList[i].Remove(updatedList[i][j]);
                            }
                        }
                    }
                updatedList.RemoveAll(a => a.Count == 0);
                var trmpCardList = updatedList.FindAll(a => a.Count == 1);
                if (trmpCardList.Count > 1)
                {
                    updatedList.RemoveAll(a => a.Count == 1);
                    List<CardController> trmpList = new List<CardController>();
                    for (int i = 0; i < trmpCardList.Count; i++)
                    {
                        for (int j = 0; j < trmpCardList[i].Count; j++)
                        {
                            trmpList.Add(trmpCardList[i][j]);
                        }
                    }
                    if(trmpList.Count > 1)
                    {
                        updatedList.Add(trmpList);
                    }
                    
                }
                    List<List<string>> NameList = new List<List<string>>();
                    for (int i = 0; i < updatedList.Count; i++)
                    {
                        List<string> innerNameList = new List<string>();
                        for (int j = 0; j < updatedList[i].Count; j++)
                        {
                            innerNameList.Add(updatedList[i][j].name);
                        }
                        NameList.Add(innerNameList);
                    }
                    // ChangeCardPositionDiscardTime reads _myCardList, so UpdateMainCardList must
                    // run first; SetThirteenCard runs between them.
                    UpdateMainCardList(NameList);
                    PlayerController.Inst.SetThirteenCard();
                    ChangeCardPositionDiscardTime();

                List<List<CardController>> Temp1 = new List<List<CardController>>();
                for (int i = 0; i < NameList.Count; i++)
                {
                    List<CardController> _tempName = new List<CardController>();
                    for(int j = 0;j < NameList[i].Count;j++)
                    {

                        var trmpCard = PlayerController.Inst.my13Card.Find(a => a.name.Equals(NameList[i][j]));
                        _tempName.Add(trmpCard);
                    }
                
                    Temp1.Add(_tempName);
                }

                    PlayerController.Inst.card_group_list.Clear();
                    PlayerController.Inst.card_group_list = new List<List<CardController>>();
                    PlayerController.Inst.card_group_list = Temp1;
                    PlayerController.Inst.CardArrangement();
                }
            }
            else
            {
                // Other players' throws only animate from their seat object; card_group_list is
                // not touched.
                for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
                {
                    if (PlayerController.Inst.playerList[i]._playerDetails.seatIndex.Equals(userSitIndex))
                    {
                        if (finish)
                        {
                            yield return StartCoroutine(pickCardAndPutCard_Animation(PlayerController.Inst.playerList[i].gameObject.transform.position, PlayerController.Inst.finishCard.gameObject.transform.position, new Vector3(1, 1, 1), Vector3.one, backName, false, backName, false, false));
                        }
                        else if (!afterFinish)
                        {
                            yield return StartCoroutine(pickCardAndPutCard_Animation(PlayerController.Inst.playerList[i].gameObject.transform.position, PlayerController.Inst.openCard.gameObject.transform.position, new Vector3(1, 1, 1), Vector3.one, backName, false, backName, false, false));
                        }
                    }
                }
            }
            // Whoever threw, ExtraCard is detached from MyCards and drawn behind.
            ExtraCard.transform.parent = null;
            ExtraCard.GetComponent<UnityEngine.Canvas>().sortingOrder = -1;
            // Only a plain discard updates the open slot and a finish fills the finish slot;
            // afterFinish without finish updates neither.
            if (!finish)
            {
                if (!afterFinish)
                {
                    //set Open Card
                    Debug.LogError("in the Card THrow card name>>>>>>" + cardName);
                    PlayerController.Inst.openCard.transform.localScale = Vector3.one;
                    SetOtherCard(cardname, PlayerController.Inst.openCard, CardType.Open);
                }
            }
            else
            {
                PlayerController.Inst.finishCard.transform.localScale = Vector3.one;
                SetOtherCard(cardName, PlayerController.Inst.finishCard, CardType.Finish);
            }
        }
        bool Check(RectTransform rectTrans1, RectTransform rectTrans2)
        {
            Rect rect00 = GetWorldSapceRect(rectTrans1);
            Rect rect1 = GetWorldSapceRect(rectTrans2);

            Rect rect0 = new Rect(rectTrans1.localPosition.x, rectTrans1.localPosition.y, rect00.width, rect00.height);
            Rect rect10 = new Rect(rectTrans2.localPosition.x, rectTrans2.localPosition.y, rect00.width, rect1.height);

            bool overlaps = rect0.Overlaps(rect10);
            return overlaps;
        }

        Rect GetWorldSapceRect(RectTransform rt)
        {
            Rect rec = rt.rect;

            rec.center = rt.TransformPoint(rec.center);
            rec.size = rt.TransformVector(rec.size);

            return rec;
        }
        /// <summary>
        /// Rebuilds _myCardList from names in group order, parsing type, number and deck from the
        /// type-number-deck form. The list is cleared and then replaced by a new one, so other
        /// holders of the old list see it empty.
        /// </summary>
        internal void UpdateMainCardList(List<List<string>> UpdatedCardList)
        {
            PlayerController.Inst._myCardList.Clear();
            PlayerController.Inst._myCardList = new List<CardDetail>();
            for (int i = 0; i < UpdatedCardList.Count; i++)
            {
                for (int j = 0; j < UpdatedCardList[i].Count; j++)
                {
                    string CardName = UpdatedCardList[i][j];
                    var CardArr = CardName.Split('-');
                    CardDetail temp = new CardDetail();
                    temp.type = CardArr[0].Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    temp.number = int.Parse(CardArr[1].Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    temp.deck = int.Parse(CardArr[2].Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    temp.name = CardName.Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    PlayerController.Inst._myCardList.Add(temp);
                }
            }
        }
        /// <summary>
        /// Loads a name onto a table slot object such as the open or finish slot. The sprite comes
        /// from RummyGS.Inst.retruncardname on the full name, whereas SetPickCardData looks up
        /// type-number. CardType.Finish also hides FinishSlotText and sets isFinishFill.
        /// CardType.Wild forces the wild marker; any other type shows it only when the number
        /// matches the wild card and neither card has type j.
        /// </summary>
        internal void SetOtherCard(string str, GameObject obj, CardType card_type)
        {
            obj.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
            var _cardArr = str.Split('-');
            var _cardCat = _cardArr[0].Trim(ELDAVEXConfig.Inst.trim_char_arry);
            var _cardVal = _cardArr[1].Trim(ELDAVEXConfig.Inst.trim_char_arry);
            string _cardDeck = _cardArr[2].Trim(ELDAVEXConfig.Inst.trim_char_arry);
            string cardBack = RummyGS.Inst.retruncardname(str);
            obj.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(cardBack);
            obj.GetComponent<CardController>().type = _cardCat;
            obj.GetComponent<CardController>().number = int.Parse(_cardVal);
            obj.GetComponent<CardController>().deck = int.Parse(_cardDeck);
            obj.GetComponent<CardController>().name = str;
            obj.GetComponent<CardController>()._cardtype = card_type;
            if (card_type == CardType.Finish)
            {
                PlayerController.Inst.FinishSlotText.GetComponent<RectTransform>().localScale = Vector3.zero;
                obj.GetComponent<CardController>().isFinishFill = true;
            }
            if (card_type == CardType.Wild)
            {
                obj.GetComponent<CardController>().wildorNot = true;
                obj.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(cardBack);
                obj.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
            }
            else
            {
                if (int.Parse(_cardVal) == PlayerController.Inst.wildCard.GetComponent<CardController>().number && _cardCat != "j" && PlayerController.Inst.wildCard.GetComponent<CardController>().type != "j")
                {
                    obj.GetComponent<CardController>().wildorNot = true;
                    obj.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(cardBack);
                    obj.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
                }
                else
                {
                    obj.GetComponent<CardController>().wildorNot = false;
                }
            }
        }
        /// <summary>
        /// Scans every group and returns the last card whose name equals str.
        /// </summary>
        internal CardController FindGroupcardForName(string str)
        {
            CardController tempCard = new CardController();
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                for (int j = 0; j < PlayerController.Inst.card_group_list[i].Count; j++)
                {
                    if (PlayerController.Inst.card_group_list[i][j].name.Equals(str))
                    {
                        tempCard = PlayerController.Inst.card_group_list[i][j];
                    }
                }
            }
            return tempCard;
        }
        /// <summary>
        /// Snapshots every hand object's world position first. Then, for entry i of _myCardList,
        /// moves my13Card[i] to the snapshot position of the object whose name matches that entry,
        /// or to ExtraCard's position when none does. Reading all positions first keeps earlier
        /// moves from changing later lookups.
        /// </summary>
        internal void ChangeCardPositionDiscardTime()
        {
            List<Vector3> Pos = new List<Vector3>();
            for (int i = 0; i < PlayerController.Inst.my13Card.Count; i++)
            {
                Pos.Add(PlayerController.Inst.my13Card[i].transform.position);
            }
            for (int i = 0; i < PlayerController.Inst._myCardList.Count; i++)
            {
                bool trmp = false;
                for (int j = 0; j < PlayerController.Inst.my13Card.Count; j++)
                {
                    if (PlayerController.Inst._myCardList[i].name == PlayerController.Inst.my13Card[j].GetComponent<CardController>().name)
                    {
                        trmp = true;
                        PlayerController.Inst.my13Card[i].transform.position = Pos[j];
                    }
                }
                if (!trmp)
                {
                    PlayerController.Inst.my13Card[i].transform.position = ExtraCard.transform.position;
                }
            }
        }
        /// <summary>
        /// Live reordering while a card is dragged over cardToReplace. The dragged card moves in
        /// card_group_list to just left or right of the target, every other card snaps to its new
        /// slot at once, and every card's playerStartPos, the dragged one's included, becomes its
        /// slot's world position. Nothing changes when the neighbour on that side is already the
        /// dragged card.
        /// </summary>
        internal void ArrangeCardWhenDrag(CardController cardInHand, CardController cardToReplace)
        {
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                for (int j = 0; j < PlayerController.Inst.card_group_list[i].Count; j++)
                {
                    if (PlayerController.Inst.card_group_list[i][j] == cardToReplace)
                    {
                        // Left of the target the insert index is j - 1, clamped at 0; right of it
                        // j + 1, or an append when the target is the last card of its group.
                        if (cardInHand.GetComponent<RectTransform>().anchoredPosition.x < cardToReplace.GetComponent<RectTransform>().anchoredPosition.x)
                        {
                            int indexOfCardTpReplace = j - 1;
                            indexOfCardTpReplace = indexOfCardTpReplace < 0 ? 0 : indexOfCardTpReplace;
                            if (PlayerController.Inst.card_group_list[i][indexOfCardTpReplace] != cardInHand)
                            {
                                for (int k = 0; k < PlayerController.Inst.card_group_list.Count; k++)
                                {
                                    PlayerController.Inst.card_group_list[k].Remove(cardInHand);
                                }
                                // Removing empty groups can shift group indices, so the target's
                                // group is looked up again with GetCardGroupIndex instead of
                                // reusing i.
                                PlayerController.Inst.card_group_list.RemoveAll(a => a.Count == 0);
                                PlayerController.Inst.card_group_list[GetCardGroupIndex(cardToReplace)].Insert(indexOfCardTpReplace, cardInHand);

                                List<List<CardController>> updateList = PlayerController.Inst.card_group_list;

                                int totalcard = PlayerController.Inst.ReturnCardCount(updateList);
                                int groupcount = updateList.Count;
                                int calculationCount = totalcard - groupcount;
                                // Same spacing as CardArrangementWhenPick: step t inside a group
                                // and cardWidth + 5 between groups.
                                float t = (RummyGS.Inst.TotalWidth - (groupcount * RummyGS.Inst.cardWidth + (((updateList.Count - 1) * 5)))) / calculationCount;
                                float xVal = RummyGS.Inst.cardWidth / 2f;

                                for (int k = 0; k < updateList.Count; k++)
                                {
                                    for (int l = 0; l < updateList[k].Count; l++)
                                    {
                                        if (updateList[k][l] != cardInHand)
                                        {
                                            // The dragged card's own position is left untouched.
                                            updateList[k][l].GetComponent<RectTransform>().anchoredPosition = new Vector2(xVal, 0);
                                        }
                                        // GetPositionObj serves as a probe: placed in MyCards at
                                        // the slot's anchored x, its world position is copied into
                                        // playerStartPos.
                                        GetPositionObj.transform.SetParent(GameObject.Find("MyCards").transform, true);
                                        GetPositionObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(xVal, 0);
                                        updateList[k][l].playerStartPos = GetPositionObj.transform.position;
                                        updateList[k][l].GetComponent<Canvas>().sortingOrder = (l + 1) + 1;
                                        xVal = xVal + t;
                                    }
                                    xVal = xVal + RummyGS.Inst.cardWidth - t + 5f;
                                }
                            }
                        }
                        else
                        {
                            if ((j + 1) < PlayerController.Inst.card_group_list[i].Count)
                            {
                                if (PlayerController.Inst.card_group_list[i][j + 1] != cardInHand)
                                {
                                    for (int k = 0; k < PlayerController.Inst.card_group_list.Count; k++)
                                    {
                                        PlayerController.Inst.card_group_list[k].Remove(cardInHand);
                                    }
                                    PlayerController.Inst.card_group_list.RemoveAll(a => a.Count == 0);
                                    PlayerController.Inst.card_group_list[GetCardGroupIndex(cardToReplace)].Insert(j + 1, cardInHand);

                                    List<List<CardController>> updateList = PlayerController.Inst.card_group_list;

                                    int totalcard = PlayerController.Inst.ReturnCardCount(updateList);
                                    int groupcount = updateList.Count;
                                    int calculationCount = totalcard - groupcount;
                                    float t = (RummyGS.Inst.TotalWidth - (groupcount * RummyGS.Inst.cardWidth + (((updateList.Count - 1) * 5)))) / calculationCount;
                                    float xVal = RummyGS.Inst.cardWidth / 2f;

                                    for (int k = 0; k < updateList.Count; k++)
                                    {
                                        for (int l = 0; l < updateList[k].Count; l++)
                                        {
                                            if (updateList[k][l] != cardInHand)
                                            {
                                                updateList[k][l].GetComponent<RectTransform>().anchoredPosition = new Vector2(xVal, 0);
                                            }
                                            GetPositionObj.transform.SetParent(GameObject.Find("MyCards").transform, true);
                                            GetPositionObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(xVal, 0);
                                            updateList[k][l].playerStartPos = GetPositionObj.transform.position;
                                            updateList[k][l].GetComponent<Canvas>().sortingOrder = (l + 1) + 1;
                                            xVal = xVal + t;
                                        }
                                        xVal = xVal + RummyGS.Inst.cardWidth - t + 5f;
                                    }
                                }
                            }
                            else
                            {
                                for (int k = 0; k < PlayerController.Inst.card_group_list.Count; k++)
                                {
                                    PlayerController.Inst.card_group_list[k].Remove(cardInHand);
                                }
                                PlayerController.Inst.card_group_list.RemoveAll(a => a.Count == 0);
                                PlayerController.Inst.card_group_list[GetCardGroupIndex(cardToReplace)].Add(cardInHand);
                                List<List<CardController>> updateList = PlayerController.Inst.card_group_list;
                                int totalcard = PlayerController.Inst.ReturnCardCount(updateList);
                                int groupcount = updateList.Count;
                                int calculationCount = totalcard - groupcount;
                                float t = (RummyGS.Inst.TotalWidth - (groupcount * RummyGS.Inst.cardWidth + (((updateList.Count - 1) * 5)))) / calculationCount;
                                float xVal = RummyGS.Inst.cardWidth / 2f;

                                for (int k = 0; k < updateList.Count; k++)
                                {
                                    for (int l = 0; l < updateList[k].Count; l++)
                                    {
                                        if (updateList[k][l] != cardInHand)
                                        {
                                            updateList[k][l].GetComponent<RectTransform>().anchoredPosition = new Vector2(xVal, 0);
                                        }
                                        GetPositionObj.transform.SetParent(GameObject.Find("MyCards").transform, true);
                                        GetPositionObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(xVal, 0);
                                        updateList[k][l].playerStartPos = GetPositionObj.transform.position;
                                        updateList[k][l].GetComponent<Canvas>().sortingOrder = (l + 1) + 1;
                                        xVal = xVal + t;
                                    }
                                    xVal = xVal + RummyGS.Inst.cardWidth - t + 5f;
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Index of the last group holding card, compared by reference; returns 0 when no group
        /// holds it.
        /// </summary>
        int GetCardGroupIndex(CardController card)
        {
            int groupIndex = 0;
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                for (int j = 0; j < PlayerController.Inst.card_group_list[i].Count; j++)
                {
                    if (PlayerController.Inst.card_group_list[i][j] == card)
                    {
                        groupIndex = i;
                    }
                }
            }
            return groupIndex;
        }
        /// <summary>
        /// A pure sequence is three or more cards of one type, none of type j, with consecutive
        /// numbers; wildorNot cards count at face value. With an ace (1) present, ace-low is tried
        /// first, then every 1 moves to the end and counts as 14. So 1,2,3 passes the first round,
        /// 1,12,13 the second, and 1,2,13 fails both, so a run cannot wrap around.
        /// </summary>
        internal bool CheckPureSequence(List<CardController> _cardList)
        {
            bool isPureSequence = false;
            bool isPureSeqWithoutAce = false;
            bool isPureSeqWithAce = false;
            if (_cardList.Count <= 2)
            {
                return isPureSequence;
            }
            else
            {
                if (CheckAllCardIsValidForPureSequence(_cardList))
                {
                    List<int> groupCardNameNumberList = new List<int>();
                    for (int i = 0; i < _cardList.Count; i++)
                    {
                        groupCardNameNumberList.Add(_cardList[i].number);
                    }
                    // Duplicates give a difference of 0 and fail, so 5, 5, 6 is not pure.
                    groupCardNameNumberList.Sort((a, b) => a.CompareTo(b));
                    if (groupCardNameNumberList[0] == 1)
                    {
                        //First Round
                        //Check Without Ace
                        groupCardNameNumberList.Sort((a, b) => a.CompareTo(b));
                        for (int i = 0; i < groupCardNameNumberList.Count - 1; i++)
                        {
                            if (Mathf.Abs(groupCardNameNumberList[i] - groupCardNameNumberList[i + 1]) == 1)
                            {
                                isPureSeqWithoutAce = true;
                            }
                            else
                            {
                                isPureSeqWithoutAce = false;
                                break;
                            }
                        }
                        //Second Round
                        //Check With Ace On Last possition
                        if (!isPureSeqWithoutAce)
                        {
                            // groupList is the same list object as groupCardNameNumberList, so the
                            // aces move to the end in place before the high-ace pass.
                            List<int> groupList = new List<int>();
                            List<int> onlyTwoPlaceOneCard = new List<int>();
                            groupList = groupCardNameNumberList;
                            onlyTwoPlaceOneCard = groupList.FindAll(a => a.Equals(1));
                            groupList.RemoveAll(a => a.Equals(1));
                            for (int i = 0; i < onlyTwoPlaceOneCard.Count; i++)
                            {
                                groupList.Add(onlyTwoPlaceOneCard[i]);
                            }
                            for (int i = 0; i < groupList.Count - 1; i++)
                            {
                                int intFirstCard = groupList[i] == 1 ? 14 : groupList[i];
                                int intSecondCard = groupList[i + 1] == 1 ? 14 : groupList[i + 1];

                                if (Mathf.Abs(intFirstCard - intSecondCard) == 1)
                                {
                                    isPureSeqWithAce = true;
                                }
                                else
                                {
                                    isPureSeqWithAce = false;
                                    break;
                                }
                            }
                        }
                        if (isPureSeqWithoutAce || isPureSeqWithAce)
                        {
                            isPureSequence = true;
                        }
                        else
                        {
                            isPureSequence = false;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < groupCardNameNumberList.Count - 1; i++)
                        {
                            if (Mathf.Abs(groupCardNameNumberList[i] - groupCardNameNumberList[i + 1]) == 1)
                            {
                                isPureSequence = true;
                            }
                            else
                            {
                                isPureSequence = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    isPureSequence = false;
                }
            }
            return isPureSequence;
        }
        /// <summary>
        /// The first card's type is the reference; any type j card or any change of type makes the
        /// group invalid. An empty list passes, but CheckPureSequence only calls this with three or
        /// more cards.
        /// </summary>
        bool CheckAllCardIsValidForPureSequence(List<CardController> _cardList)
        {
            bool valid = true;
            string typrString = "";
            for (int i = 0; i < _cardList.Count; i++)
            {
                if (i == 0)
                {
                    typrString = _cardList[i].type;
                }
                if (_cardList[i].type == "j" || _cardList[i].type != typrString)
                {
                    valid = false;
                    break;
                }
            }
            return valid;
        }
        /// <summary>
        /// An impure sequence is three or more cards whose natural cards, those not of type j and
        /// not wildorNot, share one type and form a run whose gaps are filled by the other cards. A
        /// gap of d between neighbours uses d - 1 of them, and duplicates fail. Naturals 3 and 6
        /// with two wilds pass; 3 and 7 need three and fail; spare wilds are allowed. Aces try low
        /// first, then high as 14 with a fresh wild count: naturals 1 and 12 with one wild fail low
        /// but pass high.
        /// </summary>
        internal bool CheckImpureSequence(List<CardController> _cardList)
        {
            bool isSequence = false;
            bool isImpureSeqWithoutAce = false;
            bool isImpureSeqWithAce = false;
            if (_cardList.Count <= 2)
            {
                return isSequence;
            }
            var _wildJokerCardCount = _cardList.FindAll(a => a.type.Equals("j") || a.wildorNot);
            int trmpWildCount = _wildJokerCardCount.Count;
            List<string> typeList = new List<string>();
            for (int i = 0; i < _cardList.Count; i++)
            {
                if (_cardList[i].type != "j" && _cardList[i].wildorNot == false)
                {
                    typeList.Add(_cardList[i].type);
                }
            }
            List<int> numberList = new List<int>();
            for (int i = 0; i < _cardList.Count; i++)
            {
                if (_cardList[i].type != "j" && _cardList[i].wildorNot == false)
                {
                    numberList.Add(_cardList[i].number);
                }
            }
            numberList.Sort((a, b) => a.CompareTo(b));

            // Every card is counted either as natural or as wild, so the counts always add up here
            // and a group of three or more with no naturals is accepted.
            if (numberList.Count == 0)
            {
                if (numberList.Count + trmpWildCount == _cardList.Count)
                {
                    isSequence = true;
                }
                else
                {
                    isSequence = false;
                }
            }
            else
            {
                // Same type is required only among naturals, so wild and type j cards of any type
                // can join.
                if (CheckCardOfSameTypeString(typeList))
                {
                    if (numberList[0] == 1)
                    {
                        //First Round
                        //Check Without Ace
                        int trmpCount = trmpWildCount;
                        if (numberList.Count > 1)
                        {
                            for (int i = 0; i < numberList.Count - 1; i++)
                            {
                                int _distance = Mathf.Abs(numberList[i] - numberList[i + 1]);
                                if (_distance > 0)
                                {
                                    if (_distance == 1)
                                    {
                                        isImpureSeqWithoutAce = true;
                                    }
                                    else if (trmpCount >= 1)
                                    {
                                        if ((_distance - 1) <= trmpCount)
                                        {
                                            trmpCount = trmpCount - (_distance - 1);
                                            isImpureSeqWithoutAce = true;
                                            continue;
                                        }
                                        else
                                        {
                                            isImpureSeqWithoutAce = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        isImpureSeqWithoutAce = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    isImpureSeqWithoutAce = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // A single natural always passes here, for the same reason as the
                            // all-wild case.
                            if (numberList.Count + trmpCount == _cardList.Count)
                            {
                                isImpureSeqWithoutAce = true;
                            }
                            else
                            {
                                isImpureSeqWithoutAce = false;
                            }
                        }
                        //Second Round
                        //Check With Ace
                        if (!isImpureSeqWithoutAce)
                        {
                            int aceTrmpCount = trmpWildCount;
                            List<int> groupList = new List<int>();
                            List<int> onlyTwoPlaceOneCard = new List<int>();
                            groupList = numberList;
                            onlyTwoPlaceOneCard = groupList.FindAll(a => a.Equals(1));
                            groupList.RemoveAll(a => a.Equals(1));
                            for (int i = 0; i < onlyTwoPlaceOneCard.Count; i++)
                            {
                                groupList.Add(onlyTwoPlaceOneCard[i]);
                            }
                            if (groupList.Count > 1)
                            {
                                for (int i = 0; i < groupList.Count - 1; i++)
                                {
                                    int intFirstCard = groupList[i] == 1 ? 14 : groupList[i];
                                    int intSecondCard = groupList[i + 1] == 1 ? 14 : groupList[i + 1];
                                    int _distance = Mathf.Abs(intFirstCard - intSecondCard);
                                    if (_distance > 0)
                                    {
                                        if (Mathf.Abs(intFirstCard - intSecondCard) == 1)
                                        {
                                            isImpureSeqWithAce = true;
                                        }
                                        else
                                        {
                                            int _trmpDistance = Mathf.Abs(intFirstCard - intSecondCard);
                                            if (aceTrmpCount >= 1)
                                            {
                                                if ((_trmpDistance - 1) <= aceTrmpCount)
                                                {
                                                    aceTrmpCount = aceTrmpCount - (_trmpDistance - 1);
                                                    isImpureSeqWithAce = true;
                                                    continue;
                                                }
                                                else
                                                {
                                                    isImpureSeqWithAce = false;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                isImpureSeqWithAce = false;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        isImpureSeqWithAce = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if (groupList.Count + aceTrmpCount == _cardList.Count)
                                {
                                    isImpureSeqWithAce = true;
                                }
                                else
                                {
                                    isImpureSeqWithAce = false;
                                }
                            }
                        }
                        if (isImpureSeqWithoutAce || isImpureSeqWithAce)
                        {
                            isSequence = true;
                        }
                        else
                        {
                            isSequence = false;
                        }
                    }
                    else
                    {
                        //Check Without Ace
                        int trmpCount = trmpWildCount;
                        if (numberList.Count > 1)
                        {
                            for (int i = 0; i < numberList.Count - 1; i++)
                            {
                                if (Mathf.Abs(numberList[i] - numberList[i + 1]) > 0)
                                {
                                    if (Mathf.Abs(numberList[i] - numberList[i + 1]) == 1)
                                    {
                                        isSequence = true;
                                    }
                                    else
                                    {
                                        int _trmpDistance = Mathf.Abs(numberList[i] - numberList[i + 1]);
                                        if (trmpCount >= 1)
                                        {
                                            if ((_trmpDistance - 1) <= trmpCount)
                                            {
                                                trmpCount = trmpCount - (_trmpDistance - 1);
                                                isSequence = true;
                                                continue;
                                            }
                                            else
                                            {
                                                isSequence = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            isSequence = false;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    isSequence = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (numberList.Count + trmpCount == _cardList.Count)
                            {
                                isSequence = true;
                            }
                            else
                            {
                                isSequence = false;
                            }
                        }
                    }
                }
            }
            return isSequence;
        }
        /// <summary>
        /// Adjacent equality means all entries are equal; zero or one entry counts as the same
        /// type.
        /// </summary>
        bool CheckCardOfSameTypeString(List<string> _cardList)
        {
            bool isSameType = false;
            List<string> trmpList = new List<string>();
            trmpList = _cardList;
            if (trmpList.Count > 1)
            {
                for (int i = 0; i < trmpList.Count - 1; i++)
                {
                    if (trmpList[i].Equals(trmpList[i + 1]))
                    {
                        isSameType = true;
                    }
                    else
                    {
                        isSameType = false;
                        break;
                    }
                }
            }
            else
            {
                isSameType = true;
            }
            return isSameType;
        }
        /// <summary>
        /// A set is three or four cards whose natural cards all have different types and the same
        /// number, with wild and type j cards filling the rest. Naturals k-7 and f-7 plus one wild
        /// pass. With fewer than two naturals CheckCardOfNotSameType returns false, so at least two
        /// are needed.
        /// </summary>
        internal bool CheckSet(List<CardController> _cardList)
        {
            bool isSet = false;
            var _totalCardCount = _cardList.Count;

            List<int> trmpList = new List<int>();
            for (int i = 0; i < _cardList.Count; i++)
            {
                if (_cardList[i].type != "j" && _cardList[i].wildorNot == false)
                {
                    trmpList.Add(_cardList[i].number);
                }
            }
            List<string> _typesList = new List<string>();
            for (int i = 0; i < _cardList.Count; i++)
            {
                if (_cardList[i].type != "j" && _cardList[i].wildorNot == false)
                {
                    _typesList.Add(_cardList[i].type);
                }
            }
            if (CheckCardOfNotSameType(_typesList) && _totalCardCount > 2 && _totalCardCount < 5)
            {
                for (int i = 0; i < trmpList.Count - 1; i++)
                {
                    if (trmpList[i] == trmpList[i + 1])
                    {
                        isSet = true;
                    }
                    else
                    {
                        isSet = false;
                        break;
                    }
                }
            }
            else
            {
                isSet = false;
            }
            return isSet;
        }
        /// <summary>
        /// Compares every pair and returns false at the first equal pair; with fewer than two
        /// entries the loop never runs and the result is false.
        /// </summary>
        bool CheckCardOfNotSameType(List<string> _cardList)
        {
            bool isNotSameType = false;
            for (int i = 0; i < _cardList.Count - 1; i++)
            {
                for (int j = (i + 1); j < _cardList.Count; j++)
                {
                    if (_cardList[j] != _cardList[i])
                    {
                        isNotSameType = true;
                    }
                    else
                    {
                        isNotSameType = false;
                        return isNotSameType;
                    }
                }
            }
            return isNotSameType;
        }
        /// <summary>
        /// Clears everything card-related between games, in order: discard stack, hand, hand
        /// positions, group labels, discard thumbnails, table slots and selection, and finally the
        /// toss cards through ResetTossCard with scale zero.
        /// </summary>
        internal void ResetCardForNewGame()
        {
            DiscardedCardList.Clear();
            ResetUserCard();
            ResetTableCard();
            ResetGroupType();
            ResetDiscardedCard();
            ResetWildOpenCloseCards();
            ResetSelectedCard();
            OnResetTossCard(Vector3.zero);
        }
        internal void ResetSelectedCard()
        {
            RummyGS.Inst.SelectedCard.Clear();
            RummyGS.Inst.SelectedCard = new List<CardController>();
        }
        /// <summary>
        /// Destroys each thumbnail object; the next OnReceiveDicardedCard replaces the list with a
        /// fresh one.
        /// </summary>
        void ResetDiscardedCard()
        {
            for (int i = 0; i < discardedList.Count; i++)
            {
                Destroy(discardedList[i]);
            }
        }
        /// <summary>
        /// Each slot reset sits in its own try/catch, so an absent component or child is logged
        /// with Debug.LogError and the remaining resets still run. The close deck and the other
        /// table slots are then hidden by scale zero.
        /// </summary>
        void ResetWildOpenCloseCards()
        {
            var _tabelTheme = GameManager.Inst._tableInfo.TableTheme;
            try
            {

                PlayerController.Inst.openCard.GetComponent<Image>().sprite = GameModeManager.Inst.Open_And_Finish_SlotBG;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
            try
            {
                PlayerController.Inst.finishCard.GetComponent<Image>().sprite =GameModeManager.Inst.Open_And_Finish_SlotBG;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
            try
            {
                PlayerController.Inst.openCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                PlayerController.Inst.finishCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                PlayerController.Inst.finishCard.GetComponent<CardController>().isFinishFill = false;
                PlayerController.Inst.FinishSlotText.GetComponent<RectTransform>().localScale = Vector3.one;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
            ShowCloseDeck(Vector3.zero);
            ShowOtherCard(Vector3.zero);
        }
        internal void ResetUserCard()
        {
            PlayerController.Inst.ResetThirteenCardForNewRound();
        }
        /// <summary>
        /// Destroys every group label under GroupTypeParent. Destroy takes effect at the end of the
        /// frame, so childCount is unchanged after the loop and
        /// GameModeManager.Inst.RemoveGroupType runs whenever there were labels.
        /// </summary>
        internal void ResetGroupType()
        {
                      Transform cardsParent = GameObject.Find("GroupTypeParent").transform;
            {
                for (int i = 0; i < cardsParent.childCount; i++)
                {
                    Destroy(cardsParent.GetChild(i).gameObject);
                }
                if (cardsParent.childCount != 0)
                {
                    GameModeManager.Inst.RemoveGroupType();
                }
            }
        }
        /// <summary>
        /// Restores each hand object's local position from my13CardStartPos by index.
        /// </summary>
        void ResetTableCard()
        {
            for (int i = 0; i < my13CardStartPos.Count; i++)
            {
                PlayerController.Inst.my13Card[i].GetComponent<RectTransform>().localPosition = my13CardStartPos[i];
            }
        }
        internal void RequestDiscardedCard()
        {
            SocketHendler.Inst.SendData(SocketEventManager.Inst.DC());
        }
        /// <summary>
        /// Rebuilds the discard thumbnails from the dscd array, in array order under
        /// DiscardedCardParent. Each entry is trimmed and split on '-', and its sprite is looked up
        /// as type-number. Wild cards, whose number matches the wild card with neither of type j,
        /// show the marker child and are resized to 25 by 35; others hide the marker and keep the
        /// prefab size.
        /// </summary>
        internal void OnReceiveDicardedCard(JSONObject data)
        {
            for (int i = 0; i < discardedList.Count; i++)
            {
                Destroy(discardedList[i]);
            }
            discardedList = new List<GameObject>();
            JSONObject dscObj = new JSONObject(JSONObject.Type.ARRAY);
            dscObj = data.GetField("dscd");
            for (int i = 0; i < dscObj.Count; i++)
            {
                var _cardArr = dscObj[i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry).Split('-');
                string _cardCat = _cardArr[0];
                string _cardVal = _cardArr[1];
                string str = _cardCat + "-" + _cardVal;
                GameObject CardPrefab = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "DicardedCard"));
                // SetParent without a second argument keeps the world position, so the local scale
                // is set to one right after.
                CardPrefab.transform.SetParent(DiscardedCardParent.transform);
                CardPrefab.transform.localScale = Vector3.one;
                if (int.Parse(_cardVal) == PlayerController.Inst.wildCard.GetComponent<CardController>().number && _cardCat != "j" && PlayerController.Inst.wildCard.GetComponent<CardController>().type != "j")
                {
                    CardPrefab.transform.GetChild(0).transform.localScale = Vector3.one;
                    CardPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(25f, 35f);
                }
                else
                {
                    CardPrefab.transform.GetChild(0).transform.localScale = Vector3.zero;
                }
                CardPrefab.GetComponent<Image>().sprite = ITLIONGC.Inst.GetSprite(str.ToString());
                discardedList.Add(CardPrefab);
            }
        }
        IEnumerator ShowDiscardedCard()
        {
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < discardedList.Count; i++)
            {
                discardedList[i].gameObject.transform.localScale = Vector3.one;
            }
        }
        /// <summary>
        /// Applies the deal: PlayerController.Inst.SetWildCardAndOpenDeck reads the wild card and
        /// open deck from data, toss cards are hidden, and only the seat whose index equals dealer
        /// shows the dealer badge. The round becomes Running, and standing or watching users get
        /// the deal shown through ShowCardDealingForStandUpUser.
        /// </summary>
        internal void ShowDealerAndWildCard(JSONObject data)
        {
            string dealerSitIndex = data.GetField("dealer").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            int si = int.Parse(dealerSitIndex);
            PlayerController.Inst.SetWildCardAndOpenDeck(data);
            OnResetTossCard(Vector3.zero);
            for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
            {
                if (PlayerController.Inst.playerList[i]._playerDetails.seatIndex.Equals(si))
                {
                    PlayerController.Inst.playerList[i].ShowDealer(Vector3.one);
                }
                else
                {
                    PlayerController.Inst.playerList[i].ShowDealer(Vector3.zero);
                }
            }
            PlayerController.Inst._playingStatus = PlayingStatus.Running;
            print("On Show Card Deal>>>>" + PlayerController.Inst._userStatus);
            if (PlayerController.Inst._userStatus.Equals(UserStatus.StandUp) || PlayerController.Inst._userStatus.Equals(UserStatus.Watching))
            {
                PlayerController.Inst.ShowCardDealingForStandUpUser();
            }
        }
        internal void ShowCloseDeck(Vector3 scale)
        {
            PlayerController.Inst.closeCard.GetComponent<RectTransform>().localScale = scale;
        }
        /// <summary>
        /// Moves the close deck to a fixed local x, keeping y and z, and applies one scale to the
        /// close deck, wild card, open slot background, finish slot and finish text together.
        /// </summary>
        internal void ShowOtherCard(Vector3 scale)
        {
            PlayerController.Inst.closeCard.GetComponent<RectTransform>().localPosition = new Vector3(-73.2f,PlayerController.Inst.closeCard.GetComponent<RectTransform>().localPosition.y,PlayerController.Inst.closeCard.GetComponent<RectTransform>().localPosition.z);
            PlayerController.Inst.closeCard.GetComponent<RectTransform>().localScale = scale;
            PlayerController.Inst.wildCard.GetComponent<RectTransform>().localScale = scale;
            PlayerController.Inst.openCardBg.GetComponent<RectTransform>().localScale = scale;
            PlayerController.Inst.finishCard.GetComponent<RectTransform>().localScale = scale;
            PlayerController.Inst.FinishSlotText.GetComponent<RectTransform>().localScale = scale;
        }
        /// <summary>
        /// Clears the group labels the same way as ResetGroupType, with the same end-of-frame
        /// Destroy effect on childCount.
        /// </summary>
        internal void SetGroupTypePos()
        {
            Transform cardsParent = GameObject.Find("GroupTypeParent").transform;
            {
                for (int i = 0; i < cardsParent.childCount; i++)
                {
                    Destroy(cardsParent.GetChild(i).gameObject);
                }
                if (cardsParent.childCount != 0)
                {
                    GameModeManager.Inst.RemoveGroupType();
                }
            }
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                Vector3 firstCardPosition = PlayerController.Inst.card_group_list[i][0].gameObject.GetComponent<RectTransform>().anchoredPosition3D;
                Vector3 lastCardPosition = PlayerController.Inst.card_group_list[i][PlayerController.Inst.card_group_list[i].Count - 1].gameObject.GetComponent<RectTransform>().anchoredPosition3D;
                float extrawidth = 40f;
                float startpos = firstCardPosition.x - extrawidth;
                float endpos = lastCardPosition.x + extrawidth;
                float width = (endpos - startpos) / 2f;
            }
        }
        /// <summary>
        /// Draws one label background per group and scores the hand. xval is the in-group card
        /// step, so a group of n cards is cardWidth + (n - 1) x xval wide, centered at the widths
        /// so far plus half its own plus 5 per earlier group. With cardWidth 120, xval 70.5 and
        /// groups of 3 and 4, widths are 261 and 331.5 and centers 130.5 and 431.75. Each box then
        /// spans its group's outer card edges when xval equals the arrangement step t.
        /// </summary>
        internal void SetGroupButtonBox(float xval)
        {
            Transform cardsParent = GameObject.Find("GroupTypeParent").transform;
            {
                for (int i = 0; i < cardsParent.childCount; i++)
                {
                    Destroy(cardsParent.GetChild(i).gameObject);
                }
                if (cardsParent.childCount != 0)
                {
                    GameModeManager.Inst.RemoveGroupType();
                }
            }
            float XPos = 0;
            // TotalScore is reset here and then accumulated by SetGroupType, one group at a time.
            TotalScore = 0;
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                int count = PlayerController.Inst.card_group_list[i].Count - 1;
                float width = RummyGS.Inst.cardWidth + (count * xval);
                GameObject CardPrefab = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "GroupTypeBg"));
                CardPrefab.transform.SetParent(GameObject.Find("GroupTypeParent").transform);
                GameModeManager.Inst.GroupTypeParent.transform.localScale = Vector3.one;
                CardPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 35);
                float calXpos = XPos + (width / 2) + i * 5f;
                XPos = XPos + width;
                CardPrefab.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(calXpos, -70, 0);
                CardPrefab.transform.localScale = Vector3.one;
                SetGroupType(CardPrefab, PlayerController.Inst.card_group_list[i]);
            }
            // The score shown is capped at 80.
            if (TotalScore > 80)
            {
                TotalScore = 80;
            }
            PlayingUI.Inst.YourScore.GetComponent<Text>().text = TotalScore.ToString();
        }
        /// <summary>
        /// Computes the same score as SetGroupButtonBox without building labels. A single-card
        /// group always scores its points. A pure sequence and a set score 0 once
        /// CheckPureImpureSequence holds, an impure sequence scores 0 once any pure sequence
        /// exists, and an invalid group always scores.
        /// </summary>
        internal void ShowTotalScore()
        {
            TotalScore = 0;
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                int POINT = 0;
                bool isPureImpureSeq = CheckPureImpureSequence();
                bool isPureSeq = CheckOnlyPureSequence();
                if (PlayerController.Inst.card_group_list[i].Count > 1)
                {
                    if (CheckPureSequence(PlayerController.Inst.card_group_list[i]))
                    {
                        if (!isPureImpureSeq)
                        {
                            POINT = GroupPoint(PlayerController.Inst.card_group_list[i]);
                        }
                    }
                    else if (CheckImpureSequence(PlayerController.Inst.card_group_list[i]))
                    {
                        if (!isPureSeq)
                        {
                            POINT = GroupPoint(PlayerController.Inst.card_group_list[i]);
                        }
                    }
                    else if (CheckSet(PlayerController.Inst.card_group_list[i]))
                    {
                        if (!isPureImpureSeq)
                        {
                            POINT = GroupPoint(PlayerController.Inst.card_group_list[i]);
                        }
                    }
                    else
                    {
                        POINT = GroupPoint(PlayerController.Inst.card_group_list[i]);
                    }
                }
                else
                {
                        POINT = GroupPoint(PlayerController.Inst.card_group_list[i]);
                }
                TotalScore = TotalScore + POINT;
                Debug.Log("groupPoint::" + POINT);
            }
            if (TotalScore > 80)
            {
                TotalScore = 80;
            }
            Debug.Log("Total Score::" + TotalScore);
            PlayingUI.Inst.YourScore.GetComponent<Text>().text = TotalScore.ToString();
        }
        /// <summary>
        /// For a group of two or more cards, adds a type label under _parent and adds its points to
        /// TotalScore. A pure sequence is always marked valid and scores only while
        /// CheckPureImpureSequence is false. An impure sequence is valid when a pure one exists,
        /// otherwise invalid with its points shown. A set is valid only under
        /// CheckPureImpureSequence, and anything else is invalid with points. A single card gets no
        /// label but still scores.
        /// </summary>
        private void SetGroupType(GameObject _parent, List<CardController> cardGroupList)
        {
            bool isPureImpureSeq = CheckPureImpureSequence();
            bool isPureSeq = CheckOnlyPureSequence();
            int POINT = 0;
            if (cardGroupList.Count > 1)
            {
                if (CheckPureSequence(cardGroupList))
                {
                    GameObject CardPrefab = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "GroupType_Pure"));
                    CardPrefab.transform.SetParent(_parent.transform);
                    CardPrefab.GetComponent<RectTransform>().localPosition = Vector3.zero;
                    CardPrefab.GetComponent<RectTransform>().localScale = Vector3.one;
                    GameObject _icon = CardPrefab.transform.Find("validInvalidIcon").gameObject;
                    GameObject _text = CardPrefab.transform.Find("TxtBg").gameObject.transform.GetChild(0).gameObject;
                    RectTransform rect = CardPrefab.GetComponent<RectTransform>();
                    _icon.GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("valid");
                    _text.GetComponent<Text>().text = "Pure Sequence";
                    if (!isPureImpureSeq)
                    {
                        Debug.Log("isPureImpure::" + isPureImpureSeq);
                        POINT = GroupPoint(cardGroupList);
                    }
                }
                else if (CheckImpureSequence(cardGroupList))
                {
                    GameObject CardPrefab = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "GroupType_Impure"));
                    CardPrefab.transform.SetParent(_parent.transform);
                    CardPrefab.GetComponent<RectTransform>().localPosition = Vector3.zero;
                    CardPrefab.GetComponent<RectTransform>().localScale = Vector3.one;
                    GameObject _icon = CardPrefab.transform.Find("validInvalidIcon").gameObject;
                    GameObject _text = CardPrefab.transform.Find("TxtBg").gameObject.transform.GetChild(0).gameObject;
                    if (isPureSeq)
                    {
                        _icon.GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("valid");
                        _text.GetComponent<Text>().text = "Impure Sequence";
                    }
                    else
                    {
                        _icon.GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("invalid");
                        POINT = GroupPoint(cardGroupList);
                        _text.GetComponent<Text>().text = "Impure Sequence (" + POINT + ")";
                    }
                }
                else if (CheckSet(cardGroupList))
                {
                    GameObject CardPrefab = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "GroupType_set"));
                    CardPrefab.transform.SetParent(_parent.transform);
                    CardPrefab.GetComponent<RectTransform>().localPosition = Vector3.zero;
                    CardPrefab.GetComponent<RectTransform>().localScale = Vector3.one;
                    GameObject _icon = CardPrefab.transform.Find("validInvalidIcon").gameObject;
                    GameObject _text = CardPrefab.transform.Find("TxtBg").gameObject.transform.GetChild(0).gameObject;
                    if (isPureImpureSeq)
                    {
                        _icon.GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("valid");
                        _text.GetComponent<Text>().text = "Set";
                    }
                    else
                    {
                        _icon.GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("invalid");
                        POINT = GroupPoint(cardGroupList);
                        _text.GetComponent<Text>().text = "Set (" + POINT + ")";
                    }
                }
                else
                {
                    GameObject CardPrefab = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "GroupType_Invalid"));
                    CardPrefab.transform.SetParent(_parent.transform);
                    CardPrefab.GetComponent<RectTransform>().localPosition = Vector3.zero;
                    CardPrefab.GetComponent<RectTransform>().localScale = Vector3.one;
                    GameObject _icon = CardPrefab.transform.Find("validInvalidIcon").gameObject;
                    GameObject _text = CardPrefab.transform.Find("TxtBg").gameObject.transform.GetChild(0).gameObject;
                    _icon.GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite("invalid");
                    POINT = GroupPoint(cardGroupList);
                    _text.GetComponent<Text>().text = "Invalid (" + POINT + ")";
                }
            }
            else
            {
                POINT = GroupPoint(cardGroupList);
            }
            TotalScore = TotalScore + POINT;
        }
        /// <summary>
        /// True when the hand has a pure sequence of more than two cards and, counting again, more
        /// than one group that is a pure or impure sequence. &amp;&amp; binds tighter than ||, so
        /// each group is tested as pure || (impure &amp;&amp; more than two cards). One pure plus
        /// one impure gives 2, so true; a lone pure gives 1, so false.
        /// </summary>
        private bool CheckPureImpureSequence()
        {
            bool pureimpure = false;
            int count = 0;
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                if (CheckPureSequence(PlayerController.Inst.card_group_list[i]) && PlayerController.Inst.card_group_list[i].Count > 2)
                {
                    pureimpure = true;
                    break;
                }
            }
            if (pureimpure)
            {
                for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
                {
                    if (CheckPureSequence(PlayerController.Inst.card_group_list[i]) || CheckImpureSequence(PlayerController.Inst.card_group_list[i]) && PlayerController.Inst.card_group_list[i].Count > 2)
                    {
                        count++;
                    }
                }
            }
            return count > 1 ? true : false;
        }
        /// <summary>
        /// True if any group is a pure sequence; CheckPureSequence already needs at least three
        /// cards.
        /// </summary>
        private bool CheckOnlyPureSequence()
        {
            bool pureimpure = false;
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                if (CheckPureSequence(PlayerController.Inst.card_group_list[i]) && PlayerController.Inst.card_group_list[i].Count > 2)
                {
                    pureimpure = true;
                    break;
                }
            }
            return pureimpure;
        }
        /// <summary>
        /// Points of the natural cards only: type j and wild cards score 0, an ace (1) or any
        /// number above 10 scores 10, others score their number. A group of 1, 5 and 12 plus a wild
        /// scores 10 + 5 + 10 = 25.
        /// </summary>
        private int GroupPoint(List<CardController> cardList)
        {
            int POINT = 0;
            List<int> cardListFiltered = new List<int>();
            for (int i = 0; i < cardList.Count; i++)
            {
                if (cardList[i].type != "j" && cardList[i].wildorNot == false)
                {
                    cardListFiltered.Add(cardList[i].number);
                }
            }
            for (int i = 0; i < cardListFiltered.Count; i++)
            {
                int cardValue = 0;
                if (cardListFiltered[i] == 1 || cardListFiltered[i] > 10)
                {
                    cardValue = 10;
                }
                else
                {
                    cardValue = cardListFiltered[i];
                }
                POINT = POINT + cardValue;
            }
            return POINT;
        }
        /// <summary>
        /// Returns the card in the finish slot to the hand. The slot is marked empty, the name is
        /// loaded onto ExtraCard, which is appended to the last group, then the slot shows empty,
        /// the copy flies from the slot to the hand and the hand is relaid. Like
        /// AddCardInGroupListWhenPick, it needs a non-empty last group.
        /// </summary>
        internal IEnumerator FinishCardReturnToMyCards()
        {
            PlayerController.Inst.finishCard.GetComponent<CardController>().isFinishFill = false;
            PlayerController.Inst.finishCard.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
            print("in the finish CArd");
            // ExtraCard takes the last hand card's position before being reparented with
            // worldPositionStays true, so it keeps that screen spot.
            pickTarget = PlayerController.Inst.card_group_list[PlayerController.Inst.card_group_list.Count - 1][PlayerController.Inst.card_group_list[PlayerController.Inst.card_group_list.Count - 1].Count - 1].gameObject.transform.position;
            ExtraCard.transform.position = pickTarget;
            ExtraCard.transform.SetParent(GameObject.Find("MyCards").transform, true);
            ExtraCard.transform.localScale = Vector3.one;
            string backCard;
            string cardName = PlayerController.Inst.finishCard.GetComponent<CardController>().name;
            var cardArr = cardName.Split('-');
            var cardType = cardArr[0];
            var cardNumber = int.Parse(cardArr[1]);
            if (cardType != "j" && cardNumber == PlayerController.Inst.wildCard.GetComponent<CardController>().number)
            {
                SetPickCardData(cardName, ExtraCard, CardType.Normal);
            }
            else
            {
                SetPickCardData(cardName, ExtraCard, CardType.Normal);
            }
            AddCardInGroupListWhenPick();
            if (ExtraCard.GetComponent<CardController>().wildorNot)
            {
                backCard = RummyGS.Inst.retruncardname(cardName);
            }
            else
            {
                backCard = RummyGS.Inst.retruncardname(cardName);
            }

            // The slot is emptied before the animation starts, so the card is not shown in the
            // slot and in flight at once.
            ShowEmptyFinishSlot();
            yield return StartCoroutine(pickCardAndPutCard_Animation(PlayerController.Inst.finishCard.transform.position, pickTarget, Vector3.one, new Vector3(1, 1, 1), backCard, false, backCard, true, false));
            PlayerController.Inst.CardArrangement();
            yield return new WaitForSeconds(0);
        }
        /// <summary>
        /// Sets the finish slot sprite back to the empty background and shows FinishSlotText;
        /// isFinishFill is cleared by the caller, not here.
        /// </summary>
        internal void ShowEmptyFinishSlot()
        {
            var _tabelTheme = GameManager.Inst._tableInfo.TableTheme;
            PlayerController.Inst.finishCard.GetComponent<Image>().sprite =GameModeManager.Inst.Open_And_Finish_SlotBG;
            PlayerController.Inst.FinishSlotText.GetComponent<RectTransform>().localScale = Vector3.one;
        }
    }
}
