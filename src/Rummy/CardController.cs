/*
 * Handles taps and drags on one card UI element, whose role comes from _cardtype: a close-pile
 * card, an open-pile card, or a normal card in the player's hand. A pile tap in CardPick state
 * moves the local game state to CardDiscard and sends a pick request over the socket. A pile tap
 * while waiting for another player's turn shows a wait alert instead. A hand tap toggles
 * selection: it raises the card to y 15, adds it to the shared RummyGS.Inst.SelectedCard list, and
 * sets the discard, finish and group buttons from that list's count. A drag runs through
 * OnStartDrag, then OnDrag, which starts moving the card only after the pointer travels more than
 * 0.5 world units, then OnPointerUp, which hands the card to CardManager's overlap logic.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rummy
{
    public class CardController : MonoBehaviour
    {
        public RectTransform _rect;
        /// <summary>
        /// Picks which branch of OnPointerDown acts: Close and Open for the two piles, Normal for
        /// hand cards that can be selected and dragged.
        /// </summary>
        public CardType _cardtype;
        public bool wildorNot;
        public string name;
        public string type;
        public int number;
        public int deck;
        /// <summary>
        /// Becomes true only once the pointer has moved past the drag threshold in OnDrag;
        /// dragStart marks a press that has not crossed it yet.
        /// </summary>
        bool dragging;
        bool dragStart = false;
        /// <summary>
        /// World-space pointer position taken in OnStartDrag; OnDrag subtracts it from the current
        /// pointer position to get the drag offset.
        /// </summary>
        Vector3 mouseStartPos;
        /// <summary>
        /// World position recorded by MoveCard and passed to CardManager.CheckOverLapLogic on
        /// release.
        /// </summary>
        public Vector3 playerStartPos;
        /// <summary>
        /// True while the card is raised and held in RummyGS.Inst.SelectedCard; the reset handlers
        /// and CardSelect keep the two in step.
        /// </summary>
        bool select = false;
        /// <summary>
        /// Base world position that the drag offset is added to; only MoveCard writes it.
        /// </summary>
        Vector3 moveposition;
        public bool isFinishFill = false;
        /// <summary>
        /// Holds the running wait-for-turn alert, so a repeated tap stops the earlier alert before
        /// it starts a new one.
        /// </summary>
        IEnumerator WaitForTurnCorotinue;


        private void Awake()
        {
            // Cached once here; the reset, select and drag code reads _rect, so it must be set
            // before any of those handlers run.
            _rect = GetComponent<RectTransform>();
        }
        private void OnEnable()
        {
            // The reset handlers are subscribed while enabled and removed on disable, so inactive or
            // destroyed cards are not called by CardManager.ResetNormalCard or DragResetCard.
            CardManager.ResetNormalCard += ResetCard;
            CardManager.DragResetCard += DragResetCard;
        }

        private void OnDisable()
        {
            CardManager.ResetNormalCard -= ResetCard;
            CardManager.DragResetCard -= DragResetCard;
        }
        private void ResetCard()
        {
            // Only normal cards with a non-empty name react. Such a card drops back to y 0, keeps
            // its x and z, and leaves the selection.
            if (_cardtype.Equals(CardType.Normal) && !name.Equals(""))
            {
                select = false;
                _rect.anchoredPosition3D = new Vector3(_rect.anchoredPosition3D.x, 0, _rect.anchoredPosition3D.z);
                RummyGS.Inst.SelectedCard.Remove(this);
            }
        }
        private void DragResetCard(CardController obj)
        {
            // Every normal card except obj clears its drag flags and selection and drops to y 0,
            // so only obj stays raised or dragged.
            if (_cardtype.Equals(CardType.Normal) && this != obj)
            {
                dragging = false;
                dragStart = false;
                select = false;
                _rect.anchoredPosition3D = new Vector3(_rect.anchoredPosition3D.x, 0, _rect.anchoredPosition3D.z);
                RummyGS.Inst.SelectedCard.Remove(this);
            }
        }

        public void OnPointerDown()
        {
            PlayingUI.Inst.CloseDiscardedCardView(Vector3.zero);
            Settings.Inst.CloseSetting();
            print("in the Pointer Down>>_gameState>" + PlayerController.Inst._gameState);

            // On phones, a press with more or fewer than one touch is ignored, so pinches and
            // multi-finger taps never select or pick.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount != 1)
                    return;
            }

            // The guards return in order: declare state, card arranging in progress, a dropped or
            // watching user, then a stood-up user.
            if (PlayerController.Inst._gameState.Equals(GameState.Declare))
                return;

            if (RummyGS.Inst.CardArranging)
                return;

            if (PlayerController.Inst._userStatus.Equals(UserStatus.Drop) ||
                PlayerController.Inst._userStatus.Equals(UserStatus.Watching))
                return;

            if (PlayerController.Inst._userStatus.Equals(UserStatus.StandUp))
                return;

            if (_cardtype.Equals(CardType.Close))//close pile cards
            {
                if (GameManager.Inst._gameMode.Equals(GameModeType.Tutorial))
                {
                    if (PlayerController.Inst._gameState.Equals(GameState.CardPick))
                    {

                        print("GameTutorial State>>>>" + GameTutoriall.Inst._gameStep);

                        // In the tutorial, the close pile only responds at the CardSorted step; it
                        // advances the tutorial to UserPickCardFromCloseDeck and removes the pile
                        // hints.
                        if (GameTutoriall.Inst._gameStep.Equals(GameStep.CardSorted))
                        {
                            StartCoroutine(GameTutoriall.Inst.HightLightMyCard());
                            StartCoroutine(GameTutoriall.Inst.HighLightThowCard());
                            GameTutoriall.Inst._gameStep = GameStep.UserPickCardFromCloseDeck;
                            GameTutoriall.Inst.SetPickCardFromDeck(true,0);

                            GameTutoriall.Inst.DestroyCloseCardHand();
                            PlayerController.Inst.ShowCloseGlow(false);
                        }
                    }
                }
                else
                {
                    if (PlayerController.Inst._gameState.Equals(GameState.CardPick))
                    {
                        PlayerController.Inst.ShowOpenGlow(false);
                        PlayerController.Inst.ShowCloseGlow(false);

                        // As with the open pile, the state leaves CardPick before the request is
                        // sent, so a second tap cannot send a second pick.
                        PlayerController.Inst._gameState = GameState.CardDiscard;
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.PFCD());
                    }
                    else if (PlayerController.Inst._gameState.Equals(GameState.TurnPass) ||
                        PlayerController.Inst._gameState.Equals(GameState.None))
                    {
                        // state turns false only when the local player's seat is Allowed and its
                        // Timer is at full scale (Vector3.one). In that case no wait alert is
                        // shown.
                        bool state = true;
                        for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
                        {
                            if (PlayerController.Inst.playerList[i]._seatStatus.Equals(SeatStatus.Allowed))
                            {
                                if (PlayerController.Inst.playerList[i]._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                                {
                                    Debug.LogError("localScale::" + PlayerController.Inst.playerList[i].Timer.GetComponent<RectTransform>().localScale);
                                    if (PlayerController.Inst.playerList[i].Timer.GetComponent<RectTransform>().localScale == Vector3.one)
                                        state = false;
                                }
                            }
                        }
                        int my13Card = PlayerController.Inst.ReturnCardCount(PlayerController.Inst.card_group_list);
                        Debug.Log("my13Card:" + my13Card);
                        // The alert needs all three conditions. Example: 13 cards in hand, another
                        // user's turn, and the local timer scaled below one, so the alert is
                        // shown. With 14 cards it is not shown.
                        if (my13Card < 14 && !GameManager.Inst._userProfile.UserId.Equals(GameModeManager.Inst.CurrentTurnUserID)&& state)
                        {
                            // Stopping the previous coroutine keeps quick repeated taps from
                            // stacking several alerts.
                            if (WaitForTurnCorotinue != null)
                            {
                                StopCoroutine(WaitForTurnCorotinue);
                            }
                            WaitForTurnCorotinue = PlayingUI.Inst.ShowAlertMsg("Please wait for your TURN", 200, 3,true);
                            StartCoroutine(WaitForTurnCorotinue);
                        }
                    }
                }
            }
            else if (_cardtype.Equals(CardType.Open))//open pile cards
            {
                if (GameManager.Inst._gameMode.Equals(GameModeType.Tutorial))
                {
                    // In the tutorial, the open pile only responds at the RobotThrowCard step,
                    // moving to UserPickCardFromOpenDeck.
                    if (PlayerController.Inst._gameState.Equals(GameState.CardPick) && GameTutoriall.Inst._gameStep.Equals(GameStep.RobotThrowCard))
                    {
                        GameTutoriall.Inst._gameStep = GameStep.UserPickCardFromOpenDeck;
                        GameTutoriall.Inst.SetPickCardFromDeck(false,0);
                        StartCoroutine(GameTutoriall.Inst.HightLightMyCard());
                        StartCoroutine(GameTutoriall.Inst.ShowHandOnSetsCard());
                    }
                }
                else
                {
                    if (PlayerController.Inst._gameState.Equals(GameState.CardPick))
                    {


                        // If Open and Wild Cards where not the Same then open card is pickable, else
                        if (PlayerController.Inst.openCard.GetComponent<CardController>().type == "j" ||
                           PlayerController.Inst.openCard.GetComponent<CardController>().number == PlayerController.Inst.wildCard.GetComponent<CardController>().number)
                        {
                            if (GameManager.Inst.canPickFirstCard)
                            {
                                PlayerController.Inst._gameState = GameState.CardDiscard;
                                PlayerController.Inst.ShowOpenGlow(false);
                                PlayerController.Inst.ShowCloseGlow(false);
                                SocketHendler.Inst.SendData(SocketEventManager.Inst.PFOD());
                            }
                            else
                            {
                                StartCoroutine(PlayingUI.Inst.ShowAlertMsg("Oops! You cannot PICK a discarded JOKER card", 320, 3, true));
                            }
                        }
                        else
                        {
                            PlayerController.Inst._gameState = GameState.CardDiscard;
                            PlayerController.Inst.ShowOpenGlow(false);
                            PlayerController.Inst.ShowCloseGlow(false);
                            SocketHendler.Inst.SendData(SocketEventManager.Inst.PFOD());
                        }
                    }
                    else if (PlayerController.Inst._gameState.Equals(GameState.TurnPass) ||
                        PlayerController.Inst._gameState.Equals(GameState.None))
                    {
                        bool state = true;
                        for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
                        {
                            if (PlayerController.Inst.playerList[i]._seatStatus.Equals(SeatStatus.Allowed))
                            {
                                if (PlayerController.Inst.playerList[i]._playerDetails.userId.Equals(GameManager.Inst._userProfile.UserId))
                                {
                                    if (PlayerController.Inst.playerList[i].Timer.GetComponent<RectTransform>().localScale == Vector3.one)
                                        state = false;
                                }
                            }
                        }
                        int my13Card = PlayerController.Inst.ReturnCardCount(PlayerController.Inst.card_group_list);
                        Debug.Log("my13Card:" + my13Card);
                        if (my13Card < 14 && !GameManager.Inst._userProfile.UserId.Equals(GameModeManager.Inst.CurrentTurnUserID) && state)
                        {
                            if (WaitForTurnCorotinue != null)
                            {
                                StopCoroutine(WaitForTurnCorotinue);
                            }
                            WaitForTurnCorotinue = PlayingUI.Inst.ShowAlertMsg("Please wait for your TURN", 200, 3,true);
                            StartCoroutine(WaitForTurnCorotinue);
                        }
                    }
                }
            }
            // Runs after the pile branches. Because a card has a single _cardtype, at most one of
            // the two parts acts on a tap.
            if (_cardtype.Equals(CardType.Normal) && !PlayerController.Inst._gameState.Equals(GameState.Declare))
            {
                if (GameManager.Inst._gameMode.Equals(GameModeType.Tutorial))
                {

                    // Each tutorial step accepts only the named cards tested below; a tap on any
                    // other hand card does nothing.
                    if (GameTutoriall.Inst._gameStep.Equals(GameStep.UserPickCardFromCloseDeck))
                    {
                        if (this.name.Equals("l-10-0"))
                        {
                            GameTutoriall.Inst._gameStep = GameStep.UserSelectCardForThrow;
                            Destroy(GameObject.Find("ThrowCardHand"));
                            GameTutoriall.Inst.SetInstruction("Click On Discard Button To Discard Card !");
                            StartCoroutine(GameTutoriall.Inst.HighLightDiscardBtn());
                            GameTutoriall.Inst.ShowHandOnObject(PlayingUI.Inst.DiscardBtn, 50, "DiscardBtnHand");
                            CardSelect();
                        }
                    }
                    if (GameTutoriall.Inst._gameStep == GameStep.UserPickCardFromOpenDeck)
                    {
                        if (this.name.Equals("c-7-1") || this.name.Equals("l-7-0") || this.name.Equals("f-7-0"))
                        {
                            // The count is taken before this card is added, so at most three cards
                            // get selected at this step.
                            if (RummyGS.Inst.SelectedCard.Count < 3 && !select)
                            {
                                // The pointer hint must exist as a child named SetCardHand; a
                                // card already selected is skipped, as its hint is gone.
                                Destroy(this.transform.Find("SetCardHand").gameObject);
                                CardSelect();
                            }
                        }
                    }

                    if (GameTutoriall.Inst._gameStep == GameStep.UserGroupedCard)
                    {
                        if (this.name.Equals("c-1-0"))
                        {
                            // The step changes before CardSelect runs, so CardSelect already sees
                            // UserSelectCardForFinish.
                            GameTutoriall.Inst._gameStep = GameStep.UserSelectCardForFinish;
                            Destroy(this.transform.Find("FinishCardHand").gameObject);
                            StartCoroutine(GameTutoriall.Inst.HighLightFinishBtn());
                            CardSelect();
                            return;
                        }
                    }
                }
                else
                {
                    // Outside the tutorial, every hand tap that passes the guards toggles
                    // selection.
                    CardSelect();
                }

            }
        }

        /// <summary>
        /// Tweens the card to y 0 and z 0 in 0.05 s through CardDown. It leaves select and
        /// SelectedCard unchanged, so callers must update those themselves.
        /// </summary>
        internal void CardMoveDown()
        {
            Vector3 endpos = new Vector3(_rect.anchoredPosition3D.x, 0, 0);
            iTween.ValueTo(this.gameObject, iTween.Hash("from", _rect.anchoredPosition3D,
                "to", endpos, "time", 0.05f, "onupdatetarget", this.gameObject, "onupdate", "CardDown"));
        }

        /// <summary>
        /// In the tutorial, this only selects and never deselects. Elsewhere it toggles: an
        /// unselected card rises to y 15 and joins SelectedCard, a selected one returns to y 0 and
        /// leaves it.
        /// </summary>
        void CardSelect()
        {
            if(GameManager.Inst._gameMode.Equals(GameModeType.Tutorial))
            {
                if (!select)
                {
                    select = true;
                    Vector3 endpos = new Vector3(_rect.anchoredPosition3D.x, 15, 0);
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", _rect.anchoredPosition3D,
                        "to", endpos, "time", 0.05f, "onupdatetarget", this.gameObject, "onupdate", "CardUp"));
                    RummyGS.Inst.SelectedCard.Add(this);
                }
                
                    // Once three cards are selected at this step, the group button is highlighted.
                    if (GameTutoriall.Inst._gameStep == GameStep.UserPickCardFromOpenDeck)
                    {
                       if(RummyGS.Inst.SelectedCard.Count>=3)
                            StartCoroutine(GameTutoriall.Inst.HighLightGroupBtn());
                    }
                
            }
            else
            {

                if (!select)
                {
                    select = true;
                    Vector3 endpos = new Vector3(_rect.anchoredPosition3D.x, 15, 0);
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", _rect.anchoredPosition3D,
                        "to", endpos, "time", 0.05f, "onupdatetarget", this.gameObject, "onupdate", "CardUp"));
                    RummyGS.Inst.SelectedCard.Add(this);
                }
                else
                {
                    select = false;
                    Vector3 endpos = new Vector3(_rect.anchoredPosition3D.x, 0, 0);
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", _rect.anchoredPosition3D,
                        "to", endpos, "time", 0.05f, "onupdatetarget", this.gameObject, "onupdate", "CardDown"));
                    RummyGS.Inst.SelectedCard.Remove(this);
                }
            }
            
            Debug.LogError("<Color=yellow>When Card Select GameState>>>>>>>>></Color>" + PlayerController.Inst._gameState);
            // A player in None state holding more than 13 cards, for example 14 right after a
            // pick, is moved to CardDiscard so the discard buttons below can appear.
            if (PlayerController.Inst._gameState.Equals(GameState.None))
            {
                if (PlayerController.Inst.ReturnCardCount(PlayerController.Inst.card_group_list) > 13)
                {
                    PlayerController.Inst._gameState = GameState.CardDiscard;
                }
            }
            if (PlayerController.Inst._gameState.Equals(GameState.CardDiscard))
            {
                // Discard and finish are shown only with exactly one card selected; scale
                // Vector3.zero hides them and Vector3.one shows them.
                if (RummyGS.Inst.SelectedCard.Count == 1)
                {
                    PlayingUI.Inst.ShowDiscardBtn(Vector3.one);
                    PlayingUI.Inst.ShowFinishBtn(Vector3.one);
                }
                else
                {
                    PlayingUI.Inst.ShowDiscardBtn(Vector3.zero);
                    PlayingUI.Inst.ShowFinishBtn(Vector3.zero);
                }
            }
            if (RummyGS.Inst.SelectedCard.Count > 1)  // Hide and Show Group Button
            {
                PlayingUI.Inst.ShowGroupBtn(Vector3.one);

              
            }
            else
            {
                PlayingUI.Inst.ShowGroupBtn(Vector3.zero);
            }
            // The glow is refreshed from the whole list, so cards removed from it lose their glow
            // here too.
            PlayerController.Inst.ShowGlowOnSelctedCardList(RummyGS.Inst.SelectedCard);
        }
        /// <summary>
        /// iTween calls this by its name string through the onupdate option, so renaming it or
        /// CardDown stops the select tweens from moving the card.
        /// </summary>
        void CardUp(Vector3 target)
        {
            _rect.anchoredPosition3D = target;
        }
        void CardDown(Vector3 target)
        {
            _rect.anchoredPosition3D = target;
        }

        /// <summary>
        /// A plain tap never sets dragging, so this returns at once and only a real drag reaches
        /// the overlap check.
        /// </summary>
        public void OnPointerUp()
        {
            if (_cardtype.Equals(CardType.Normal))
            {
                if (!dragging)
                    return;
                dragging = false;
                PlayerController.Inst.ShowOpenGlow(false);
                PlayerController.Inst.ShowFinishGlow(false);

                mouseStartPos = Vector3.zero;

                // playerStartPos is the position last recorded by MoveCard, handed over with the
                // card's rect for the drop handling.
                StartCoroutine(CardManager.Inst.CheckOverLapLogic(GetComponent<RectTransform>(), playerStartPos));
            }

        }
        /// <summary>
        /// Shares OnPointerDown's guards and only arms normal cards. No drag starts in the
        /// tutorial, because OnDrag returns early there.
        /// </summary>
        public void OnStartDrag()
        {
            PlayingUI.Inst.CloseDiscardedCardView(Vector3.zero);
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount != 1)
                    return;
            }
            if (PlayerController.Inst._gameState.Equals(GameState.Declare))
                return;
            if (PlayerController.Inst._userStatus.Equals(UserStatus.Drop) ||
                PlayerController.Inst._userStatus.Equals(UserStatus.Watching))
                return;

            if (PlayerController.Inst._userStatus.Equals(UserStatus.StandUp))
                return;
            if (RummyGS.Inst.CardArranging)
                return;

            if (_cardtype.Equals(CardType.Normal))
            {
                dragStart = true;

                // The pointer is converted to world space with z 0, matching the conversions in
                // OnDrag, so the distances compare like with like.
                mouseStartPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            }
        }
        public void OnDrag()
        {
            PlayingUI.Inst.CloseDiscardedCardView(Vector3.zero);
            if(GameManager.Inst._gameMode.Equals(GameModeType.Tutorial))
            {
                return;
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount != 1)
                    return;
            }

            if (PlayerController.Inst._gameState.Equals(GameState.Declare))
                return;
            if (PlayerController.Inst._userStatus.Equals(UserStatus.Drop) ||
                PlayerController.Inst._userStatus.Equals(UserStatus.Watching))
                return;

            if (PlayerController.Inst._userStatus.Equals(UserStatus.StandUp))
                return;
            if (dragging)
            {
                // The offset is the current pointer world position minus mouseStartPos. Example:
                // start (1, 2, 0) and now (1.3, 2.4, 0) put the card 0.3 right and 0.4 up from
                // moveposition.
                Vector3 d = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f)) - mouseStartPos;
                transform.position = moveposition + d;

                // All action buttons are hidden while a card is being moved.
                PlayingUI.Inst.ShowDiscardBtn(Vector3.zero);
                PlayingUI.Inst.ShowFinishBtn(Vector3.zero);
                PlayingUI.Inst.ShowGroupBtn(Vector3.zero);

                // If CardManager starts arranging mid-drag, both flags are cleared. The card stops
                // following the pointer, and OnPointerUp then does nothing.
                if (RummyGS.Inst.CardArranging)
                {
                    dragStart = false;
                    dragging = false;
                    return;
                }
                // Checked in priority order: the grouping area first, then the open deck, then the
                // finish area. Only the first match sets the glows.
                if (CardManager.Inst.CheckCardGroupingOverLap(_rect))
                {
                    PlayerController.Inst.ShowFinishGlow(false);
                    PlayerController.Inst.ShowOpenGlow(false);
                }
                else if (CardManager.Inst.CheckCardOpenDeckOverLap(_rect))
                {
                    if (PlayerController.Inst._gameState.Equals(GameState.CardDiscard))
                        PlayerController.Inst.ShowOpenGlow(true);
                    else
                        PlayerController.Inst.ShowOpenGlow(false);
                }
                else if (CardManager.Inst.CheckCardFinishOverLap(_rect))
                {
                    int my13Card = PlayerController.Inst.ReturnCardCount(PlayerController.Inst.card_group_list);
                    // The finish glow needs CardDiscard state and exactly 14 cards. Example: 13
                    // cards plus the picked card gives 14.
                    if (PlayerController.Inst._gameState.Equals(GameState.CardDiscard) && my13Card == 14)
                        PlayerController.Inst.ShowFinishGlow(true);
                    else
                        PlayerController.Inst.ShowFinishGlow(false);
                }
                else
                {
                    PlayerController.Inst.ShowFinishGlow(false);
                    PlayerController.Inst.ShowOpenGlow(false);
                }

                // When the dragged card covers another hand card, CardManager rearranges the two.
                var card = CheckCardDragOverlap(this.GetComponent<RectTransform>());
                if (card != null)
                {
                    CardManager.Inst.ArrangeCardWhenDrag(this, card);
                }
            }
            if (_cardtype.Equals(CardType.Normal))
            {
                // This check comes after the moving block, so the call that crosses the 0.5
                // threshold only switches to dragging, and movement starts on the next call.
                if (dragStart && !dragging)
                {
                    Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
                    if (Vector3.Distance(mouseStartPos, pos) > .5f)
                    {
                        // Other cards are reset before this one starts dragging, so only the
                        // dragged card stays raised.
                        CardManager.OnResetDragCard(this);
                        dragStart = false;
                        dragging = true;
                    }
                }
            }
        }
        /// <summary>
        /// Returns a hand card whose rect overlaps drag_rect, skipping drag_rect's own object, or
        /// null when none overlaps. break leaves only the inner loop, so an overlap found in a
        /// later group replaces an earlier one.
        /// </summary>
        internal CardController CheckCardDragOverlap(RectTransform drag_rect)
        {
            CardController findCard = null;
            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                for (int j = 0; j < PlayerController.Inst.card_group_list[i].Count; j++)
                {
                    if (PlayerController.Inst.card_group_list[i][j].GetComponent<RectTransform>().Overlaps(drag_rect))
                    {
                        if (PlayerController.Inst.card_group_list[i][j].gameObject != drag_rect.gameObject)
                        {
                            findCard = PlayerController.Inst.card_group_list[i][j];
                            break;
                        }
                    }
                }
            }
            return findCard;
        }
        /// <summary>
        /// Tweens the card to target over 0.01 s through MoveCard, which also updates the stored
        /// drag positions.
        /// </summary>
        public void MoveCardWhenArrage(Vector3 target, bool value)
        {
            if (value)
                iTween.ValueTo(this.gameObject, iTween.Hash("from", this.GetComponent<RectTransform>().anchoredPosition3D,
                "to", target, "time", 0.01f, "onupdatetarget", this.gameObject, "onupdate", "MoveCard"));
            else
                iTween.ValueTo(this.gameObject, iTween.Hash("from", this.GetComponent<RectTransform>().anchoredPosition3D,
                "to", target, "time", 0.01f, "onupdatetarget", this.gameObject, "onupdate", "MoveCard"));
        }
        /// <summary>
        /// Each tween update sets the anchored position and copies the resulting world position
        /// into playerStartPos and moveposition. The next drag and the next release therefore start
        /// from the card's last arranged spot.
        /// </summary>
        public void MoveCard(Vector3 position)
        {
            this.GetComponent<RectTransform>().anchoredPosition3D = position;
            playerStartPos = this.transform.position;
            moveposition = this.transform.position;
        }
    }
}
