/*
 * Runs a scripted practice round of rummy with a fixed hand, a fixed wild card and one robot
 * opponent, steering the player one step at a time with on-screen instructions, a pointing hand
 * and canvas sorting orders that lift the current target above a dimming background. Start
 * prepares the fixed card data, SetGameTutorialPlaying deals it, and each later step begins from a
 * UI callback that checks or advances _gameStep before starting the next highlight coroutine. The
 * user's throw starts the robot's turn, and the robot's throw hands control back to the user.
 * Cards are handled by name strings of the form type-number-suffix, which OnPickFromCloseDeck
 * splits on '-'.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

namespace Rummy
{
    public class GameTutoriall : MonoBehaviour
    {
        /// <summary>
        /// Static handle that the other tutorial steps use to reach this component; Awake assigns
        /// it, so the most recently awakened instance wins.
        /// </summary>
        public static GameTutoriall Inst;
        /// <summary>
        /// Holds {"cards": [...]} built from staticCardList by SetStaticCardList and passed to
        /// PlayerController.SetMyCardData when dealing.
        /// </summary>
        JSONObject carddata = new JSONObject();
        /// <summary>
        /// Holds the "wildCard" and "tCard" fields for PlayerController.SetWildCardAndOpenDeck;
        /// filled only in Tutorial mode from Start.
        /// </summary>
        JSONObject wildCardData = new JSONObject();
        /// <summary>
        /// The 13 card names the user is dealt, in deal order; later steps look cards up by these
        /// exact names, so changing an entry also means changing the names used in the highlight
        /// and throw steps.
        /// </summary>
        string[] staticCardList = { "k-8-1", "k-9-1", "l-7-0", "c-7-1", "c-1-1", "l-13-0", "k-5-1", "k-6-1", "l-12-0", "c-1-0", "c-2-0", "l-10-0", "c-9-1" };
        private string wildCard;
        private string tCard;
        public GameObject ShortBtnForTutorial;
        /// <summary>
        /// Set on the user's first throw so that SetRobotTurn is started once only for the life of
        /// this component.
        /// </summary>
        bool isRobotCardTaken = false;
        public GameObject MainCanvas;
        public GameObject GameTutorialBG;
        public GameObject GameTutorialInstruction;
        internal bool throwcardselected = false;
        /// <summary>
        /// Tutorial progress marker; it starts at the enum's default value, and OnClickShortButton
        /// acts only while it equals GameStep.None.
        /// </summary>
        internal GameStep _gameStep;
        public GameObject HowToPlayTxt;


        /// <summary>
        /// Finds the shared scene objects by name; GameObject.Find returns only active objects, so
        /// any of these that is inactive at Awake stays null and later calls on it throw.
        /// </summary>
        private void Awake()
        {
            Inst = this;
            ShortBtnForTutorial = GameObject.Find("ShortBtnForTutorial");
            MainCanvas = GameObject.Find("MainCanvas");
            GameTutorialInstruction = GameObject.Find("GameTutorialInstruction");
            HowToPlayTxt = GameObject.Find("HowToPlayTxt");
        }

        /// <summary>
        /// Everything here is skipped outside Tutorial mode, leaving GameTutorialBG at its
        /// Inspector value and the card data empty.
        /// </summary>
        private void Start()
        {
            if (GameManager.Inst._gameMode == GameModeType.Tutorial)
            {
                GameTutorialBG = GameObject.Find("GameTutorialBG");
                GameTutorialBG.transform.GetComponent<RectTransform>().localScale = Vector3.one;
                // Sorting order 15 puts the dimming background above the main canvas, which is
                // pushed to -1 below; highlighted objects are later raised to 16 to show through
                // it.
                ManageShortingOrderOfObject(GameTutorialBG, 15);
                // set static card
                wildCard = "c-9-0";
                tCard = "k-12-1";
                ManageShortingOrderOfObject(MainCanvas, -1);
                // Must run after wildCard and tCard are assigned, because it copies both into
                // wildCardData.
                SetStaticCardList();
            }
        }

        /// <summary>
        /// Copies the name and formatted chip count from _playerDetails into the seat's Text
        /// components, so the details must be filled before this is called.
        /// </summary>
        private void SetUserProfile(Player data)
        {
            data.UserChips.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one; //local scale of the image of chips to 1
            data.UserName.GetComponent<Text>().text = data._playerDetails.userName;
            data.UserChips.GetComponent<Text>().text = GameManager.Inst.GetFormatedValue(data._playerDetails.userChips);
        }

        /// <summary>
        /// Requires a Canvas component on obj; GetComponent returns null otherwise and the
        /// assignment throws.
        /// </summary>
        internal void ManageShortingOrderOfObject(GameObject obj, int layer)
        {
            obj.GetComponent<Canvas>().sortingOrder = layer;
        }

        /// <summary>
        /// Builds the JSON payloads for dealing: each static card name becomes an element of the
        /// "cards" array, for example {"cards":["k-8-1","k-9-1",...]} with 13 entries.
        /// </summary>
        private void SetStaticCardList()
        {
            JSONObject array = new JSONObject(JSONObject.Type.ARRAY);
            for (int i = 0; i < staticCardList.Length; i++)
            {
                array.Add(staticCardList[i]);
            }
            carddata.AddField("cards", array);
            print("Static Cards" + carddata.ToString());

            wildCardData.AddField("wildCard", wildCard);
            wildCardData.AddField("tCard", tCard);

        }

        /// <summary>
        /// Shows the instruction panel by restoring its scale and writes the text upper-cased into
        /// its first child's Text.
        /// </summary>
        internal void SetInstruction(string instruction)
        {
            GameTutorialInstruction.GetComponent<RectTransform>().localScale = Vector3.one;
            GameTutorialInstruction.transform.GetChild(0).GetComponent<Text>().text = instruction.ToUpper();
        }

        /// <summary>
        /// Deals the tutorial round: seats are set up first, the fixed hand and wild card are
        /// pushed into PlayerController, then the deal animation is awaited before cards are sorted
        /// into groups and laid out. The order matters because SetThirteenCard and the animation
        /// read the card data set just before them.
        /// </summary>
        internal IEnumerator SetGameTutorialPlaying()
        {
            SetInstruction("Welcome to ELDAVEX Rummy!!");
            SetUser();
            CardManager.Inst.SetStartThirteenCard();
            PlayerController.Inst.SetMyCardData(carddata);
            PlayerController.Inst.SetWildCardAndOpenDeck(wildCardData);
            PlayerController.Inst.SetThirteenCard();
            RummyGS.Inst.StartCarddealanim = true;
            // Waits for the whole deal animation before continuing, so the grouping and layout
            // below act on cards that are already in place.
            yield return StartCoroutine(CardAnimationController.Inst.ShowCardAnimationForUser(ITLIONGC.Inst.cardBunch, ITLIONGC.Inst.userList[0]));
            yield return new WaitForSeconds(1f);
            RummyGS.Inst.StartCarddealanim = true;
            PlayerController.Inst.SetCardWithothShorting();
            yield return new WaitForSeconds(1f);
            PlayerController.Inst.CardArrangement();
            CardManager.Inst.ShowOtherCard(Vector3.one);
            // CardPick lets the player take a card once the sort step is done.
            PlayerController.Inst._gameState = GameState.CardPick;
            // Started without waiting; after its 2 second delay it replaces the instruction set on
            // the next line, so that message shows for about 2 seconds.
            StartCoroutine(HighLightShortButton());
            SetInstruction("Let's Play A Practice Match Before You Join Real Game!");
        }

        /// <summary>
        /// Drops the background and both decks back to order 0, raises the sort button to 1 and
        /// points the hand at it, which starts the step that OnClickShortButton completes.
        /// </summary>
        private IEnumerator HighLightShortButton()
        {
            yield return new WaitForSeconds(2f);
            ManageShortingOrderOfObject(GameTutorialBG, 0);
            ManageShortingOrderOfObject(PlayerController.Inst.openCard, 0);
            ManageShortingOrderOfObject(PlayerController.Inst.closeCard, 0);
            ManageShortingOrderOfObject(PlayingUI.Inst.ShortBtn, 1);
            ShowShortBtn(Vector3.one);
            SetInstruction("Sort Button Helps to Arrange Your Cards Easily!");
        }


        /// <summary>
        /// Dims the table again (background 15) and raises only the close deck to 16, with a glow
        /// and a hand named "CloseCardHand" that DestroyCloseCardHand later finds by that name.
        /// </summary>
        private IEnumerator HighLightCloseCard()
        {
            yield return new WaitForSeconds(0.2f);
            PlayerController.Inst.ShowCloseGlow(true);
            SetInstruction("Pick A Card From the close Deck.");
            ManageShortingOrderOfObject(GameTutorialBG, 15);
            ManageShortingOrderOfObject(PlayerController.Inst.closeCard, 16);
            ShowHandOnObject(PlayerController.Inst.closeCard, 70, "CloseCardHand");
        }

        /// <summary>
        /// Lowers the background and both decks to order 0 so the whole hand is visible again while
        /// the group explanations run.
        /// </summary>
        internal IEnumerator HightLightMyCard()
        {
            yield return new WaitForSeconds(0.2f);
            Debug.LogError("in the My Card Highlight>>>>>>");
            ManageShortingOrderOfObject(GameTutorialBG, 0);
            ManageShortingOrderOfObject(PlayerController.Inst.openCard, 0);
            ManageShortingOrderOfObject(PlayerController.Inst.closeCard, 0);
        }

        /// <summary>
        /// Raises the discard button above the background; the decks are set to 0 so they stay
        /// under the dimming layer.
        /// </summary>
        internal IEnumerator HighLightDiscardBtn()
        {
            yield return new WaitForSeconds(0.2f);
            ManageShortingOrderOfObject(GameTutorialBG, 15);
            ManageShortingOrderOfObject(PlayerController.Inst.openCard, 0);
            ManageShortingOrderOfObject(PlayerController.Inst.closeCard, 0);
            ManageShortingOrderOfObject(PlayingUI.Inst.DiscardBtn, 16);
        }

        /// <summary>
        /// Points at the card the user is meant to throw; FindGroupcardForName must find it in the
        /// user's groups, otherwise .gameObject throws.
        /// </summary>
        internal IEnumerator HighLightThowCard()
        {
            yield return new WaitForSeconds(1f);
            Debug.LogError("in the Throw Card Highlight>>>>>>");
            SetInstruction("Select highlighted Card");
            ManageShortingOrderOfObject(GameTutorialBG, 15);
            String _cardname = "l-10-0";
            ManageShortingOrderOfObject(CardManager.Inst.FindGroupcardForName(_cardname).gameObject, 16);
            ShowHandOnObject(CardManager.Inst.FindGroupcardForName(_cardname).gameObject, 70, "ThrowCardHand");
        }

        /// <summary>
        /// Runs after the robot's throw; raises the open deck and adds a hand named "OpenCardHand",
        /// which SetPickCardFromDeck removes when the user picks from the open deck.
        /// </summary>
        private IEnumerator HighLightOpenCard()
        {
            yield return new WaitForSeconds(0.2f);
            SetInstruction("Pick A Card From Open Deck");
            ManageShortingOrderOfObject(GameTutorialBG, 15);
            ManageShortingOrderOfObject(PlayerController.Inst.openCard, 16);
            ShowHandOnObject(PlayerController.Inst.openCard, 70, "OpenCardHand");
            PlayerController.Inst.ShowOpenGlow(true);
        }

        internal IEnumerator HighLightGroupBtn()
        {
            yield return new WaitForSeconds(0.2f);
            SetInstruction("Now Tap On Group Button");
            ManageShortingOrderOfObject(GameTutorialBG, 15);
            ManageShortingOrderOfObject(PlayingUI.Inst.GroupBtn, 16);
            ShowHandOnObject(PlayingUI.Inst.GroupBtn, 50, "GroupBtnHand");
        }

        /// <summary>
        /// Raises the finish button and sets the discard button to 0 so only finishing is offered
        /// at this step.
        /// </summary>
        internal IEnumerator HighLightFinishBtn()
        {
            yield return new WaitForSeconds(0.2f);
            SetInstruction("Click On Finish Button To Finish Game!");
            ManageShortingOrderOfObject(GameTutorialBG, 15);
            ManageShortingOrderOfObject(PlayingUI.Inst.FinishBtn, 16);
            ManageShortingOrderOfObject(PlayingUI.Inst.DiscardBtn, 0);
            ShowHandOnObject(PlayingUI.Inst.FinishBtn, 50, "FinishBtnHand");
        }

        /// <summary>
        /// Highlights the card meant to go to the finish slot; as with the throw step, the name
        /// must exist in the user's groups.
        /// </summary>
        internal IEnumerator HightLightFinishCard()
        {
            yield return new WaitForSeconds(0.2f);
            SetInstruction("Select highlighted Card");
            ManageShortingOrderOfObject(GameTutorialBG, 15);
            String _cardname = "c-1-0";
            ManageShortingOrderOfObject(CardManager.Inst.FindGroupcardForName(_cardname).gameObject, 16);
            ShowHandOnObject(CardManager.Inst.FindGroupcardForName(_cardname).gameObject, 70, "FinishCardHand");
        }

        /// <summary>
        /// DeclareBtn is looked up by name twice; both lookups need it active in the scene.
        /// </summary>
        internal IEnumerator HighLightDeclareBtn()
        {
            yield return new WaitForSeconds(0.2f);
            SetInstruction("You Have Finished,Tap To Declare.");
            ManageShortingOrderOfObject(GameTutorialBG, 15);
            ManageShortingOrderOfObject(GameObject.Find("DeclareBtn"), 16);
            ShowHandOnObject(GameObject.Find("DeclareBtn"), 50, "DeclareBtnHand");

        }

        /// <summary>
        /// Builds a two-seat table from the children of "Users": child 0 becomes list index 0 (the
        /// user) and child 3 becomes index 1 (the robot); every other child is hidden by scaling it
        /// to zero. With fewer than four children only the user seat is added.
        /// </summary>
        private void SetUser()
        {
            PlayerController.Inst.playerList.Clear();
            PlayerController.Inst.playerList = new List<Player>();
            for (int i = 0; i < GameObject.Find("Users").transform.childCount; i++)
            {
                if (i == 0 || i == 3)
                {
                    PlayerController.Inst.playerList.Add(GameObject.Find("Users").transform.GetChild(i).gameObject.GetComponent<Player>());
                    GameObject.Find("Users").transform.GetChild(i).gameObject.GetComponent<RectTransform>().localScale = Vector3.one;
                }
                else
                {
                    GameObject.Find("Users").transform.GetChild(i).gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
                }

            }


            // List position becomes both the sit index and the seat index, so the user is seat 0
            // and the robot seat 1; StartTimerForRobot, StopTimerForRobot and OnPickFromCloseDeck
            // rely on these values.
            for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
            {
                PlayerController.Inst.playerList[i].playerSitedWithIndex = i;
                PlayerController.Inst.playerList[i].isSitIndexProvided = true;
                if (i == 0)
                {
                    PlayerController.Inst.playerList[i]._seatStatus = SeatStatus.Allowed;
                    PlayerController.Inst.playerList[i]._playerDetails.userName = "MTR_666";
                    PlayerController.Inst.playerList[i]._playerDetails.userChips = 5000;
                    PlayerController.Inst.playerList[i]._playerDetails.seatIndex = i;
                    SetUserProfile(PlayerController.Inst.playerList[i]);
                }
                else
                {
                    PlayerController.Inst.playerList[i]._seatStatus = SeatStatus.Allowed;
                    PlayerController.Inst.playerList[i]._playerDetails.userName = "MTR_999";
                    PlayerController.Inst.playerList[i]._playerDetails.userChips = 5000;
                    PlayerController.Inst.playerList[i]._playerDetails.seatIndex = i;
                    SetUserProfile(PlayerController.Inst.playerList[i]);
                }
            }
        }

        /// <summary>
        /// Shows the sort button through PlayingUI and attaches a hand named "ShortHand", which
        /// OnClickShortButton destroys by that name.
        /// </summary>
        internal void ShowShortBtn(Vector3 scale)
        {
            PlayingUI.Inst.ShowShortBtn(Vector3.one);
            ShowHandOnObject(PlayingUI.Inst.ShortBtn, 50, "ShortHand");
        }

        /// <summary>
        /// Places a pointing hand on a target: the "HandBg" prefab is cloned, renamed so later
        /// steps can find or destroy it, and parented to the target so it moves with it. The local
        /// y is the target's own local y plus yPos, e.g. a target at local y -200 with yPos 70 puts
        /// the hand at y 70 - 200 = -130 in the target's space. If the prefab is not in AllPrefabs,
        /// Find returns null and Instantiate throws.
        /// </summary>
        internal void ShowHandOnObject(GameObject obj, float yPos, string handName)
        {
            Debug.LogError("<Color=yellow>local position of object>>>>>>>>" + obj.GetComponent<RectTransform>().localPosition.ToString() + ">>>>>>anchoredPosition>>>>>></Color>" + obj.GetComponent<RectTransform>().anchoredPosition3D.ToString());
            GameObject hand = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "HandBg"));
            hand.name = handName;
            hand.transform.SetParent(obj.transform);
            hand.GetComponent<RectTransform>().localPosition = new Vector3(0, obj.GetComponent<RectTransform>().localPosition.y + yPos, 0);
            hand.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        /// <summary>
        /// Highlights the three cards of the set; all three hands share the name "SetCardHand", so
        /// a lookup by name finds only one of them.
        /// </summary>
        internal IEnumerator ShowHandOnSetsCard()
        {
            yield return new WaitForSeconds(1f);
            SetInstruction("Select highlighted Card");
            ManageShortingOrderOfObject(GameTutorialBG, 15);
            ManageShortingOrderOfObject(CardManager.Inst.FindGroupcardForName("c-7-1").gameObject, 16);
            ManageShortingOrderOfObject(CardManager.Inst.FindGroupcardForName("l-7-0").gameObject, 16);
            ManageShortingOrderOfObject(CardManager.Inst.FindGroupcardForName("f-7-0").gameObject, 16);
            ShowHandOnObject(CardManager.Inst.FindGroupcardForName("c-7-1").gameObject, 70, "SetCardHand");
            ShowHandOnObject(CardManager.Inst.FindGroupcardForName("l-7-0").gameObject, 70, "SetCardHand");
            ShowHandOnObject(CardManager.Inst.FindGroupcardForName("f-7-0").gameObject, 70, "SetCardHand");
        }

        internal void DestroyCloseCardHand()
        {
            Destroy(GameObject.Find("CloseCardHand"));
        }

        /// <summary>
        /// The check on GameStep.None makes the sort step act once; repeated taps after that do
        /// nothing. It hides the sort button, removes its hand, regroups the cards by type and
        /// moves on to the close-deck highlight.
        /// </summary>
        internal void OnClickShortButton()
        {
            if (_gameStep.Equals(GameStep.None))
            {
                _gameStep = GameStep.CardSorted;
                PlayingUI.Inst.ShowShortBtn(Vector3.zero);
                Destroy(PlayingUI.Inst.ShortBtn.transform.Find("ShortHand").gameObject);
                CardManager.Inst.NewSetCardTypeWise();
                PlayerController.Inst.CardArrangement();
                StartCoroutine(HighLightCloseCard());
            }
        }

        /// <summary>
        /// Routes a pick by seat: the user's close-deck pick always yields the fixed card "f-7-0",
        /// and an open-deck pick takes whatever name the open card object carries and clears its
        /// hand and glow first. For the robot, a close-deck pick yields "l-1-0", and its throw is
        /// scheduled either way.
        /// </summary>
        internal void SetPickCardFromDeck(bool isFromCloseDeck, int sitIndex)
        {
            if (sitIndex == 0)
            {
                if (isFromCloseDeck)
                {
                    string _cardname = "f-7-0";
                    PickCardFromCloseDeck(_cardname, sitIndex, isFromCloseDeck);
                }
                else
                {
                    Destroy(GameObject.Find("OpenCardHand"));
                    PlayerController.Inst.ShowOpenGlow(false);
                    PickCardFromCloseDeck(PlayerController.Inst.openCard.GetComponent<CardController>().name, sitIndex, isFromCloseDeck);
                }
            }
            else
            {
                if (isFromCloseDeck)
                {
                    string _cardname = "l-1-0";
                    PickCardFromCloseDeck(_cardname, sitIndex, isFromCloseDeck);
                }
                StartCoroutine(ThrowCardForRobot());
            }
        }

        /// <summary>
        /// Waits 6 seconds, then acts only if the robot's pick step is still current; the step
        /// moves to RobotThrowCard, the robot discards, the user regains CardPick and is pointed at
        /// the open deck, and the robot's timer stops.
        /// </summary>
        private IEnumerator ThrowCardForRobot()
        {
            yield return new WaitForSeconds(6f);
            if (_gameStep.Equals(GameStep.RobotPickCardFromCloseDeck))
            {

                _gameStep = GameStep.RobotThrowCard;
                ThrowCard(false, 1, "l-1-1");
                PlayerController.Inst._gameState = GameState.CardPick;
                StartCoroutine(HighLightOpenCard());
                StopTimerForRobot();
            }
        }

        /// <summary>
        /// Both seats discard the same way; a user throw also starts the robot's turn, but only on
        /// the first throw because isRobotCardTaken stays true afterwards.
        /// </summary>
        internal void ThrowCard(bool isAfterFinishCard, int sitIndex, string CardName)
        {
            if (sitIndex == 0)
            {
                DiscardCardForTutorial(CardName, sitIndex, isAfterFinishCard);
                if (!isRobotCardTaken)
                {
                    isRobotCardTaken = true;
                    StartCoroutine(SetRobotTurn());
                }
            }
            else
            {
                DiscardCardForTutorial(CardName, sitIndex, isAfterFinishCard);
            }
        }

        /// <summary>
        /// Acts only when _gameStep is UserThrowCard when the coroutine starts, moving it to
        /// RobotPickCardFromCloseDeck before the 3 second pause, so ThrowCardForRobot's later check
        /// passes only if nothing else changes the step meanwhile.
        /// </summary>
        private IEnumerator SetRobotTurn()
        {
            if (_gameStep.Equals(GameStep.UserThrowCard))
            {
                _gameStep = GameStep.RobotPickCardFromCloseDeck;
                yield return new WaitForSeconds(3f);
                SetPickCardFromDeck(true, 1);
            }
        }

        /// <summary>
        /// Hides the finish and discard buttons before the throw animation starts, and always
        /// passes false for finish, so CardThrowForTutorial picks the destination from
        /// isAfterFinish alone.
        /// </summary>
        internal void DiscardCardForTutorial(string cardName, int si, bool isAfterFinish)
        {

            PlayingUI.Inst.ShowFinishBtn(Vector3.zero);
            PlayingUI.Inst.ShowDiscardBtn(Vector3.zero);
            StartCoroutine(CardThrowForTutorial(si, cardName, false, isAfterFinish));
        }

        /// <summary>
        /// Animates a discarded card to the open or finish slot and, for the user, rebuilds the
        /// hand's groups without it. A normal discard is also recorded in DiscardedCardList; a card
        /// sent to the finish slot is not.
        /// </summary>
        private IEnumerator CardThrowForTutorial(int sitIndex, string cardName, bool finish, bool afterFinish)
        {
            int userSitIndex = sitIndex;
            string cardname = cardName;
            String Cardname = RummyGS.Inst.retruncardname(cardname);

            if (!afterFinish)
            {
                CardManager.Inst.DiscardedCardList.Add(cardname);
            }


            if (sitIndex == 0)
            {
                // Returns null when the card is not in the user's groups, in which case the
                // animation and regrouping are skipped but the open or finish slot below is still
                // updated.
                CardController c = CardManager.Inst.FindGroupcardForName(cardname);
                if (c != null)
                {
                    Debug.Log("here m is null" + c.name);

                    // Sorting order -1 keeps the departing card beneath the others while the
                    // animation moves it.
                    c.GetComponent<Canvas>().sortingOrder = -1;
                    if (finish)
                    {
                        yield return StartCoroutine(CardManager.Inst.pickCardAndPutCard_Animation(c.gameObject.transform.position, PlayerController.Inst.finishCard.gameObject.transform.position, new Vector3(1, 1, 1), Vector3.one, Cardname, false, Cardname, true, false));
                    }
                    else if (!afterFinish)
                    {
                        yield return StartCoroutine(CardManager.Inst.pickCardAndPutCard_Animation(c.gameObject.transform.position, PlayerController.Inst.openCard.gameObject.transform.position, new Vector3(1, 1, 1), Vector3.one, Cardname, false, Cardname, true, false));
                    }
                    else
                    {
                        yield return StartCoroutine(CardManager.Inst.pickCardAndPutCard_Animation(c.gameObject.transform.position, PlayerController.Inst.finishCard.gameObject.transform.position, new Vector3(1, 1, 1), Vector3.one, Cardname, false, Cardname, true, false));
                    }
                    // Only the outer list is copied; the inner lists are the same objects held by
                    // card_group_list, so removing the card here also removes it from those
                    // groups.
                    List<List<CardController>> _temp = new List<List<CardController>>(PlayerController.Inst.card_group_list);
                    for (int i = 0; i < _temp.Count; i++)
                    {
                        for (int j = 0; j < _temp[i].Count; j++)
                        {
                            if (_temp[i][j].name.Equals(cardname))
                                _temp[i].Remove(_temp[i][j]);
                        }
                    }
                    // Groups left empty by the removal are dropped, and if more than one group is
                    // left with a single card, all the singles are merged into one new group at
                    // the end. For example [[a,b,c],[d],[e],[f,g]] becomes [[a,b,c],[f,g],[d,e]].
                    _temp.RemoveAll(delegate (List<CardController> t) { return t.Count == 0; });
                    var wildCards = _temp.FindAll(t => t.Count == 1);
                    if (wildCards.Count > 1)
                    {
                        _temp.RemoveAll(delegate (List<CardController> t) { return t.Count == 1; });
                        var temp1 = new List<CardController>();
                        for (int k = 0; k < wildCards.Count; k++)
                        {
                            for (int l = 0; l < wildCards[k].Count; l++)
                                temp1.Add(wildCards[k][l]);
                        }
                        if (temp1.Count > 1)
                        {
                            _temp.Add(temp1);
                        }
                    }
                    // Converts the groups to card names for UpdateMainCardList; the controllers
                    // are then found again by name in my13Card after SetThirteenCard refreshes the
                    // hand.
                    List<List<string>> NameList = new List<List<string>>();
                    for (int i = 0; i < _temp.Count; i++)
                    {
                        List<string> temp = new List<string>();
                        for (int j = 0; j < _temp[i].Count; j++)
                        {
                            temp.Add(_temp[i][j].name);
                        }
                        NameList.Add(temp);
                    }

                    CardManager.Inst.UpdateMainCardList(NameList);

                    PlayerController.Inst.SetThirteenCard();

                    CardManager.Inst.ChangeCardPositionDiscardTime();
                    List<List<CardController>> Cards = new List<List<CardController>>();
                    for (int i = 0; i < NameList.Count; i++)
                    {
                        List<CardController> temp = new List<CardController>();
                        for (int j = 0; j < NameList[i].Count; j++)
                        {
                            // List.Find returns null when no card in my13Card has the name, and
                            // that null is added to the group as is.
                            var _CardController = PlayerController.Inst.my13Card.Find(a => a.name.Equals(NameList[i][j]));
                            temp.Add(_CardController);
                        }
                        Cards.Add(temp);
                    }

                    // The rebuilt groups replace card_group_list entirely before CardArrangement
                    // lays out the hand.
                    PlayerController.Inst.card_group_list.Clear();
                    PlayerController.Inst.card_group_list = new List<List<CardController>>();
                    PlayerController.Inst.card_group_list = Cards;
                    PlayerController.Inst.CardArrangement();
                }
            }
            else
            {
                // The robot's card starts its flight from the robot seat's position; with
                // afterFinish set and finish false, no animation runs for the robot.
                for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
                {
                    if (PlayerController.Inst.playerList[i]._playerDetails.seatIndex.Equals(userSitIndex))
                    {

                        if (finish)
                        {
                            yield return StartCoroutine(CardManager.Inst.pickCardAndPutCard_Animation(PlayerController.Inst.playerList[i].gameObject.transform.position, PlayerController.Inst.finishCard.gameObject.transform.position, new Vector3(1, 1, 1), Vector3.one, Cardname, false, Cardname, false, false));
                        }
                        else if (!afterFinish)
                        {
                            yield return StartCoroutine(CardManager.Inst.pickCardAndPutCard_Animation(PlayerController.Inst.playerList[i].gameObject.transform.position, PlayerController.Inst.openCard.gameObject.transform.position, new Vector3(1, 1, 1), Vector3.one, Cardname, false, Cardname, false, false));
                        }
                    }
                }
            }



            CardManager.Inst.ExtraCard.transform.parent = null;

            CardManager.Inst.ExtraCard.GetComponent<Canvas>().sortingOrder = -1;
            // A normal discard becomes the new open-deck card; a card sent after finishing is
            // shown in the finish slot instead.
            if (!afterFinish)
            {
                PlayerController.Inst.openCard.transform.localScale = Vector3.one;
                CardManager.Inst.SetOtherCard(cardname, PlayerController.Inst.openCard, CardType.Open);
            }
            else
            {
                PlayerController.Inst.finishCard.transform.localScale = Vector3.one;
                CardManager.Inst.SetOtherCard(cardName, PlayerController.Inst.finishCard, CardType.Finish);
            }
        }

        /// <summary>
        /// Despite the name, this also handles open-deck picks; isFromCloseDeck chooses the source
        /// deck and is passed on to OnPickFromCloseDeck.
        /// </summary>
        internal void PickCardFromCloseDeck(string cardName, int sitIndex, bool isFromCloseDeck)
        {
            StartCoroutine(OnPickFromCloseDeck(cardName, sitIndex, isFromCloseDeck));
        }

        /// <summary>
        /// Ends the round as a win: buttons are hidden, both the game state and the user status
        /// become Declare, the declare label is hidden, and the back button is shown by restoring
        /// its scale.
        /// </summary>
        internal void OnclickDeclareButton()
        {
            SetInstruction("Congratulation,You Won!");
            PlayingUI.Inst.HideAllBtnForNewRound();
            PlayerController.Inst._gameState = GameState.Declare;
            PlayerController.Inst._userStatus = UserStatus.Declare;
            Debug.LogError("ShowDeclareLable::OnclickDeclareButton");
            PlayingUI.Inst.ShowDeclareLable(Vector3.zero, "");
            PlayerController.Inst.CardArrangement();
            GameObject.Find("BackBtn").transform.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        /// <summary>
        /// After one second, starts the turn timer on the seat with sit index 1, which SetUser
        /// gives to the robot.
        /// </summary>
        internal IEnumerator StartTimerForRobot()
        {
            yield return new WaitForSeconds(1);
            for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
            {
                if (PlayerController.Inst.playerList[i].playerSitedWithIndex.Equals(1))
                {
                    PlayerController.Inst.playerList[i].StartTurnTimer(30, 30, 30);
                }
            }
        }

        /// <summary>
        /// Stops both the first and secondary turn timers on the robot seat (sit index 1).
        /// </summary>
        internal void StopTimerForRobot()
        {
            for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
            {
                if (PlayerController.Inst.playerList[i].playerSitedWithIndex.Equals(1))
                {
                    PlayerController.Inst.playerList[i].StopFirstTurnTimer();
                    PlayerController.Inst.playerList[i].StopSecondaryTimer("123");
                }
            }
        }

        /// <summary>
        /// Carries out a pick for the seat whose status is Allowed and whose seatIndex matches. For
        /// the user, the picked card becomes ExtraCard in MyCards, is added to the groups and flies
        /// in from the chosen deck, and the state moves to CardDiscard. For the robot, the card
        /// only flies to the robot's seat.
        /// </summary>
        private IEnumerator OnPickFromCloseDeck(String cardname, int si, bool isFromCloseDeck)
        {
            int sitIndex = si;
            for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
            {
                if (PlayerController.Inst.playerList[i]._seatStatus.Equals(SeatStatus.Allowed) && PlayerController.Inst.playerList[i]._playerDetails.seatIndex.Equals(sitIndex))
                {
                    if (sitIndex == 0)
                    {
                        PlayerController.Inst._gameState = GameState.CardDiscard;
                        // Passing true keeps ExtraCard's world position when it moves under
                        // MyCards; it is then placed at pickTarget so the animation ends on it.
                        CardManager.Inst.ExtraCard.transform.SetParent(GameObject.Find("MyCards").transform, true);
                        CardManager.Inst.ExtraCard.transform.localScale = Vector3.one;
                        String CardNameForm = cardname;
                        string[] temp = CardNameForm.Split('-');
                        String type = temp[0];
                        // int.Parse throws if the part after the first '-' is not a number, and
                        // indexing temp[1] throws if the name has no '-'.
                        int no = int.Parse(temp[1]);
                        CardManager.Inst.SetPickCardData(CardNameForm, CardManager.Inst.ExtraCard, CardType.Normal);

                        CardManager.Inst.AddCardInGroupListWhenPick();
                        CardManager.Inst.ExtraCard.transform.position = CardManager.Inst.pickTarget;
                        string retruncardname;
                        if (CardManager.Inst.ExtraCard.GetComponent<CardController>().wildorNot)
                        {
                            retruncardname = RummyGS.Inst.retruncardname(CardNameForm);
                        }

                        else
                            retruncardname = RummyGS.Inst.retruncardname(CardNameForm);

                        if (isFromCloseDeck)
                        {
                            // A close-deck pick flies face down using the "card_back" image; the
                            // open-deck branch first uncovers the previous discard and flies the
                            // card face up.
                            yield return StartCoroutine(CardManager.Inst.pickCardAndPutCard_Animation(PlayerController.Inst.closeCard.transform.position, CardManager.Inst.pickTarget, Vector3.one, new Vector3(1, 1, 1), retruncardname, true, "card_back", true, false));

                        }
                        else
                        {
                            CardManager.Inst.ShowLastCardOnDiscardedCard();
                            yield return StartCoroutine(CardManager.Inst.pickCardAndPutCard_Animation(PlayerController.Inst.openCard.transform.position, CardManager.Inst.pickTarget, Vector3.one, new Vector3(1, 1, 1), retruncardname, false, retruncardname, true, false));
                        }

                        PlayerController.Inst.CardArrangement();
                        yield return new WaitForSeconds(0f);

                    }
                    else
                    {
                        // The robot's picked card flies to its seat position, which also becomes
                        // the pickTarget used in the animation call.
                        CardManager.Inst.pickTarget = PlayerController.Inst.playerList[i].transform.position;
                        String CardNameForm = cardname;
                        string[] temp = CardNameForm.Split('-');
                        String type = temp[0];
                        int no = int.Parse(temp[1]);
                        // The card becomes Wild when its type is not "j" and its number equals the
                        // wild card's number; for example, if the wild card controller's number is
                        // 9, a picked "x-9-y" with type other than "j" is set as Wild.
                        if (type != "j" && no == PlayerController.Inst.wildCard.GetComponent<CardController>().number)
                        {
                            CardManager.Inst.SetPickCardData(CardNameForm, CardManager.Inst.ExtraCard, CardType.Wild);
                        }
                        else
                        {
                            CardManager.Inst.SetPickCardData(CardNameForm, CardManager.Inst.ExtraCard, CardType.Normal);
                        }

                        string retruncardname;
                        if (CardManager.Inst.ExtraCard.GetComponent<CardController>().wildorNot)
                        {
                            retruncardname = RummyGS.Inst.retruncardname(CardNameForm);
                        }
                        else
                            retruncardname = RummyGS.Inst.retruncardname(CardNameForm);

                        if (isFromCloseDeck)
                        {
                            // The robot's animations are started without yield, so this coroutine
                            // ends without waiting for them.
                            StartCoroutine(CardManager.Inst.pickCardAndPutCard_Animation(PlayerController.Inst.closeCard.transform.position, CardManager.Inst.pickTarget, Vector3.one, new Vector3(1, 1, 1), retruncardname, true, "card_back", false, false));
                        }
                        else
                        {
                            StartCoroutine(CardManager.Inst.pickCardAndPutCard_Animation(PlayerController.Inst.openCard.transform.position, CardManager.Inst.pickTarget, Vector3.one, new Vector3(1, 1, 1), retruncardname, false, retruncardname, false, false));
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Explains the finished hand: each glow is shown for 5 seconds and destroyed by name
        /// before the next one, then the declare button is highlighted and the user status becomes
        /// Finish. The whole sequence takes about 16 seconds.
        /// </summary>
        internal IEnumerator ShowInstructionForAllGroupCard()
        {
            yield return new WaitForSeconds(1f);
            Debug.LogError("<Color=yellow>in show instruction1111111</Color>");
            StartCoroutine(HightLightMyCard());
            yield return StartCoroutine(ShowPureSequenceInstruction());
            Destroy(GameObject.Find("PureSequnceGlow"));
            yield return StartCoroutine(ShowImpurePureSequenceInstruction());
            Destroy(GameObject.Find("ImpureSequnceGlow1"));
            Destroy(GameObject.Find("ImpureSequnceGlow2"));
            yield return StartCoroutine(ShowSetInstruction());
            Destroy(GameObject.Find("SetGlow"));
            StartCoroutine(Inst.HighLightDeclareBtn());
            PlayingUI.Inst.ShowDeclareLable(Vector3.one, "You have");
            PlayerController.Inst._userStatus = UserStatus.Finish;
        }

        private IEnumerator ShowPureSequenceInstruction()
        {
            Debug.LogError("<Color=yellow> in show instruction 22222222 </Color>");
            // The try covers only the glow creation; the wait sits outside because C# does not
            // allow yield return inside a try block that has a catch.
            try
            {
                SetInstruction("with pure sequence\n(consecutive cards of the same suit)");
                GameObject Pure = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "GreenGlow"));
                Pure.name = "PureSequnceGlow";
                Pure.transform.parent = GameObject.Find("MainCanvas").transform;
                // The glow is placed at fixed coordinates under MainCanvas, not derived from card
                // positions, so it does not follow the cards if the hand layout changes.
                Pure.GetComponent<RectTransform>().transform.localPosition = new Vector3(-304, -101.8372f, 0);
                Pure.GetComponent<RectTransform>().sizeDelta = new Vector2(198, 120);
            }
            catch (Exception e)
            {
                print("<Color=yellow>Glow error>>>>>>></Color>" + e.ToString());
            }
            yield return new WaitForSeconds(5f);
        }

        private IEnumerator ShowImpurePureSequenceInstruction()
        {
            SetInstruction("And 2 Impure Sequence\n(A Joker Is User)");
            // Two glows are created for the two impure groups; ShowInstructionForAllGroupCard
            // destroys them by the names given here.
            GameObject Impure1 = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "GreenGlow"));
            Impure1.name = "ImpureSequnceGlow1";
            Impure1.transform.parent = GameObject.Find("MainCanvas").transform;
            Impure1.GetComponent<RectTransform>().transform.localPosition = new Vector3(-89, -101.8372f, 0);
            Impure1.GetComponent<RectTransform>().sizeDelta = new Vector2(253, 120);

            GameObject Impure2 = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "GreenGlow"));
            Impure2.name = "ImpureSequnceGlow2";
            Impure2.transform.parent = GameObject.Find("MainCanvas").transform;
            Impure2.GetComponent<RectTransform>().transform.localPosition = new Vector3(120, -101.8372f, 0);
            Impure2.GetComponent<RectTransform>().sizeDelta = new Vector2(198, 120);

            yield return new WaitForSeconds(5f);
        }

        /// <summary>
        /// Highlights the set with one glow named "SetGlow", shown for 5 seconds before the caller
        /// destroys it and moves on to the declare step.
        /// </summary>
        private IEnumerator ShowSetInstruction()
        {
            SetInstruction("One Set \n (Same Number of Different Suit,A Joker Can Be Use)");
            GameObject Set = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "GreenGlow"));
            Set.name = "SetGlow";
            Set.transform.parent = GameObject.Find("MainCanvas").transform;
            Set.GetComponent<RectTransform>().transform.localPosition = new Vector3(307, -101.8372f, 0);
            Set.GetComponent<RectTransform>().sizeDelta = new Vector2(198, 120);
            yield return new WaitForSeconds(5f);
        }
    }
}
