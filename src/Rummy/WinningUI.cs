/*
 * Shows the end-of-round and end-of-game scoreboard for several rummy variants, filled from a
 * server JSON message. OnReceiveWinningData reads the message's status field "tst" and the rummy
 * type from GlobalClass. From these it sets timer texts, buttons and column titles, then hands
 * each player entry to SetCelldata, which fills one ScoreBoardCell row with result text, scores
 * and card groups. SetLineOfGroup draws a colored bar under each card group and records it in
 * BotomList, so the next showing can destroy it. The component's GameObject name is overwritten
 * with the message kind, and OpenUi and OnClickCloseBtn branch on that name later. Visibility is
 * controlled by scaling RectTransforms to zero or one rather than by deactivating objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

namespace Rummy
{
    /// <summary>
    /// Scoreboard panel component; one instance is reached through the static Inst. Most fields
    /// below are RectTransforms toggled by scale.
    /// </summary>
    public class WinningUi : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it points at the last instance that woke; it stays null until then.
        /// </summary>
        public static WinningUi Inst = null;

        /// <summary>
        /// One row per player slot, in the child order of CenterContent/UserContent. Player entry i
        /// of a message always goes to UserCells[i].
        /// </summary>
        public List<ScoreBoardCell> UserCells;
        public GameObject StartInstuctionForTimer;
        public GameObject EndInstructionForTimer;
        public GameObject CenterInstructionForTimer;
        /// <summary>
        /// Short waiting message; ResetTimerText and OnReceiveWinningData show or hide it by scale.
        /// </summary>
        public GameObject tempTimerText;
        public GameObject WinFooter;
        public GameObject LeaveBtn, CloseBtn;
        /// <summary>
        /// Shows the wild card of the game that just ended, looked up by sprite name in
        /// OnReceiveWinningData.
        /// </summary>
        [SerializeField] private UnityEngine.UI.Image LastGameJocker;

        /// <summary>
        /// Bars created by SetLineOfGroup. OnReceiveWinningData destroys the ones from the previous
        /// showing before new bars are drawn.
        /// </summary>
        public List<GameObject> BotomList;
        /// <summary>
        /// True after a game-over message and false after a round-over message. ResetTimerText
        /// reads it to decide whether the temporary timer text comes back.
        /// </summary>
        internal bool isWinnerDeclared = default;
        /// <summary>
        /// Wires the timer and footer objects by scene-wide name lookup and appends every row under
        /// UserContent to UserCells. GameObject.Find returns only active objects, so these must be
        /// active when this runs.
        /// </summary>
        private void Awake()
        {
            Inst = this;
            // transform.Find searches only this panel's children, unlike the GameObject.Find calls
            // below, which search the whole scene.
            GameObject center = transform.Find("CenterContent").gameObject;
            StartInstuctionForTimer = GameObject.Find("StartInstuctionForTimer").gameObject;
            CenterInstructionForTimer = GameObject.Find("CenterInstructionForTimer").gameObject;
            EndInstructionForTimer = GameObject.Find("EndInstructionForTimer").gameObject;
            WinFooter = GameObject.Find("WinFooter");
            tempTimerText = GameObject.Find("TempTimerText").gameObject;

            GameObject user = center.transform.Find("UserContent").gameObject;
            // Appends rather than replaces, so rows added in the inspector would stay ahead of the
            // found children.
            for (int i = 0; i < user.transform.childCount; i++)
            {
                UserCells.Add(user.transform.GetChild(i).gameObject.GetComponent<ScoreBoardCell>());
            }
        }
        /// <summary>
        /// Sets the three round-timer texts to the given scale and resets the center text. With
        /// Vector3.zero it hides them, as ResetTimerText does.
        /// </summary>
        internal void ShowRoundTimer(Vector3 scale)
        {
            StartInstuctionForTimer.GetComponent<RectTransform>().localScale = scale;
            CenterInstructionForTimer.GetComponent<RectTransform>().localScale = scale;
            EndInstructionForTimer.GetComponent<RectTransform>().localScale = scale;
            // The countdown text starts from this value each time the timer is shown; SetTimerText
            // changes it afterwards.
            CenterInstructionForTimer.GetComponent<UnityEngine.UI.Text>().text = "10";
        }

        /// <summary>
        /// Only scales the temporary timer text; the message shown in it is set in
        /// OnReceiveWinningData.
        /// </summary>
        internal void ShowTempTimer(Vector3 scale)
        {
            tempTimerText.GetComponent<RectTransform>().localScale = scale;
        }

        /// <summary>
        /// Writes into the center timer text, which ShowRoundTimer also resets.
        /// </summary>
        internal void SetTimerText(string msg)
        {
            CenterInstructionForTimer.GetComponent<UnityEngine.UI.Text>().text = msg;
        }

        /// <summary>
        /// Hides the round timer and decides whether the temporary timer text shows again. After a
        /// round-over message (isWinnerDeclared false) it always shows. After a game-over message
        /// it shows only for types other than pool, deals and classic; with points rummy it shows,
        /// with pool it stays as it was.
        /// </summary>
        internal void ResetTimerText()
        {
            if (!isWinnerDeclared)
            {
                ShowTempTimer(Vector3.one);
            }
            else
            {
                // Pool, deals and classic break out without touching the text, so its current
                // scale stays.
                switch (GlobalClass.Inst.typeOfRummy)
                {
                    case TypeOfRummy.POOL_RUMMY:
                    case TypeOfRummy.DEALS_RUMMY:
                    case TypeOfRummy.CLASSIC:
                        break;
                    default:
                        ShowTempTimer(Vector3.one);
                        break;
                }
            }

            // Runs in every case, after the branch above.
            ShowRoundTimer(Vector3.zero);
        }
        /// <summary>
        /// Sets the two column titles for four rummy types. Any other type, such as points rummy,
        /// leaves the titles as they are. The titles are found by scene-wide name, so they must be
        /// active.
        /// </summary>
        internal void SetWinningUiBasedOnRummyType()
        {
            switch (GlobalClass.Inst.typeOfRummy)
            {
                case TypeOfRummy.POOL_RUMMY:
                    GameObject.Find("PointsTitle").GetComponent<Text>().text = "GAME SCORE";
                    GameObject.Find("ChipsTitle").GetComponent<Text>().text = "AMOUNT";
                    break;
                case TypeOfRummy.DEALS_RUMMY:
                    GameObject.Find("PointsTitle").GetComponent<Text>().text = "GAME SCORE";
                    GameObject.Find("ChipsTitle").GetComponent<Text>().text = "AMOUNT";
                    break;
                case TypeOfRummy.RAISE_RUMMY:
                    GameObject.Find("PointsTitle").GetComponent<Text>().text = "GAME SCORE";
                    GameObject.Find("ChipsTitle").GetComponent<Text>().text = "AMOUNT";
                    break;
                case TypeOfRummy.CLASSIC:
                    GameObject.Find("PointsTitle").GetComponent<Text>().text = "GAME SCORE";
                    GameObject.Find("ChipsTitle").GetComponent<Text>().text = "AMOUNT";
                    break;
            }
        }

        /// <summary>
        /// Gives every row's chips icon the sprite named "ic_rs" from GameModeManager's sprite
        /// list. Find returns null when no sprite has that name.
        /// </summary>
        internal void SetWinningChipsIcon(bool isCashMode)
        {
            for (int i = 0; i < UserCells.Count; i++)
            {
                if (isCashMode)
                {
                    UserCells[i].GetComponent<ScoreBoardCell>().ChipsIcon.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "ic_rs");
                }
                else
                {
                    UserCells[i].GetComponent<ScoreBoardCell>().ChipsIcon.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "ic_rs");
                }
            }
        }

        /// <summary>
        /// Plays the click sound and hands the leave action to PlayingUI's handler for "BackBtn".
        /// </summary>
        public void LeaveGame()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            PlayingUI.Inst.OnClickBtnFrom("BackBtn");
        }

        /// <summary>
        /// Coroutine that fills and opens the scoreboard. infoName becomes this object's name;
        /// "WinningData" is a live result, and any other name only fills rows and opens at once.
        /// For "WinningData" the "tst" field picks the path. "roundWinnerDeclared" is a round-over:
        /// the next step is a new round, the close button shows and the board opens at once. Any
        /// other value is a game-over: the next step is a new game, the winner and chips-cut
        /// animations play first, and the board opens 4 seconds later. Errors inside the fill step
        /// are caught and logged, and the opening step still runs afterwards.
        /// </summary>
        internal IEnumerator OnReceiveWinningData(JSONObject data, string infoName)
        {
            // Turns off raycasts on both deck images so they ignore taps while results are shown;
            // OpenUi re-enables the playing buttons.
            PlayingUI.Inst.CloseDesk.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
            PlayingUI.Inst.OpenDesk.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
            GameModeManager.Inst.canUpdateExitMsg = true;
            JSONObject UserData = new JSONObject(JSONObject.Type.ARRAY);
            List<string> w_Id = new List<string>();
            PlayingUI.Inst.GameModeText.transform.localScale = Vector3.one;

            try
            {
                // This sets the GameObject's name, not a local. OpenUi and OnClickCloseBtn compare
                // it against "WinningData" and "LastDeal" later, so it must be set before either
                // runs.
                name = infoName;
                if (name.Equals("WinningData"))
                {
                    // Every string field from the message goes through the same Trim with the
                    // config's character array, which strips surrounding characters such as the
                    // quotes that ToString leaves on JSON strings.
                    string tst = data.GetField("tst").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    if (tst.Equals("roundWinnerDeclared"))
                    {
                        PlayerController.Inst.newGameTypeString = "newround";
                    }
                    // Clears the table for both round-over and game-over results, before any
                    // scoreboard UI is set.
                    PlayerController.Inst.ClearPlayingForNewRound();
                    PlayingUI.Inst.EnablePlayingBtn(false);
                    WinFooter.GetComponent<RectTransform>().localScale = Vector3.one;
                    string pv = data.GetField("pv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    tempTimerText.transform.localScale = Vector3.one;
                    // The next four branches handle a round-over for each type. Pool shows a
                    // single score column, so it hides the points and amount titles and shows
                    // ScoreTitle. The other three do the reverse. All four show the close button,
                    // hide leave and mark isWinnerDeclared false.
                    if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY) && tst.Equals("roundWinnerDeclared"))
                    {
                        StartInstuctionForTimer.GetComponent<UnityEngine.UI.Text>().text = "New Round begins in";
                        tempTimerText.GetComponent<UnityEngine.UI.Text>().text = "New Round Start In Few Seconds......";
                        PlayingUI.Inst.timerStartInstruction = "New Round begins in";
                        PlayerController.Inst.newGameTypeString = "newround";
                        LeaveBtn.transform.localScale = Vector3.zero;
                        CloseBtn.transform.localScale = Vector3.one;
                        // Read by ResetTimerText: after a round-over it always shows the temporary
                        // timer text again.
                        isWinnerDeclared = false;
                        // Titles are hidden by scale rather than deactivated because
                        // GameObject.Find returns only active objects, and these are looked up by
                        // name on every message.
                        GameObject.Find("PointsTitle").GetComponent<RectTransform>().localScale = Vector3.zero;
                        GameObject.Find("ChipsTitle").GetComponent<RectTransform>().localScale = Vector3.zero;
                        GameObject.Find("ScoreTitle").GetComponent<RectTransform>().localScale = Vector3.one;
                    }
                    else if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY) && tst.Equals("roundWinnerDeclared"))
                    {
                        StartInstuctionForTimer.GetComponent<UnityEngine.UI.Text>().text = "New round begins in";
                        tempTimerText.GetComponent<UnityEngine.UI.Text>().text = "New Round Start In Few Seconds......";
                        PlayingUI.Inst.timerStartInstruction = "New round begins in";
                        PlayerController.Inst.newGameTypeString = "newround";
                        LeaveBtn.transform.localScale = Vector3.zero;
                        CloseBtn.transform.localScale = Vector3.one;
                        isWinnerDeclared = false;
                        GameObject.Find("PointsTitle").GetComponent<RectTransform>().localScale = Vector3.one;
                        GameObject.Find("ChipsTitle").GetComponent<RectTransform>().localScale = Vector3.one;
                        GameObject.Find("ScoreTitle").GetComponent<RectTransform>().localScale = Vector3.zero;
                    }
                    else if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.CLASSIC) && tst.Equals("roundWinnerDeclared"))
                    {
                        StartInstuctionForTimer.GetComponent<UnityEngine.UI.Text>().text = "New round begins in";
                        tempTimerText.GetComponent<UnityEngine.UI.Text>().text = "New Round Start In Few Seconds......";
                        PlayingUI.Inst.timerStartInstruction = "New round begins in";
                        PlayerController.Inst.newGameTypeString = "newround";
                        LeaveBtn.transform.localScale = Vector3.zero;
                        CloseBtn.transform.localScale = Vector3.one;
                        isWinnerDeclared = false;
                        GameObject.Find("PointsTitle").GetComponent<RectTransform>().localScale = Vector3.one;
                        GameObject.Find("ChipsTitle").GetComponent<RectTransform>().localScale = Vector3.one;
                        GameObject.Find("ScoreTitle").GetComponent<RectTransform>().localScale = Vector3.zero;
                    }
                    else if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.RAISE_RUMMY) && tst.Equals("roundWinnerDeclared"))
                    {
                        StartInstuctionForTimer.GetComponent<UnityEngine.UI.Text>().text = "New round begins in";
                        tempTimerText.GetComponent<UnityEngine.UI.Text>().text = "New Round Start In Few Seconds......";
                        PlayingUI.Inst.timerStartInstruction = "New round begins in";
                        PlayerController.Inst.newGameTypeString = "newround";
                        LeaveBtn.transform.localScale = Vector3.zero;
                        CloseBtn.transform.localScale = Vector3.one;
                        isWinnerDeclared = false;
                        GameObject.Find("PointsTitle").GetComponent<RectTransform>().localScale = Vector3.one;
                        GameObject.Find("ChipsTitle").GetComponent<RectTransform>().localScale = Vector3.one;
                        GameObject.Find("ScoreTitle").GetComponent<RectTransform>().localScale = Vector3.zero;
                    }
                    else
                    {
                        // Game-over path, also taken for any status other than
                        // "roundWinnerDeclared". Every type except raise hides the temporary timer
                        // text here. Raise keeps it, and in play-with-friend hides the whole
                        // footer only when PlayerController reports an empty seat. Pool in
                        // play-with-friend always hides the footer.
                        switch (GlobalClass.Inst.typeOfRummy)
                        {
                            case TypeOfRummy.POOL_RUMMY:
                                if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                                {
                                    WinFooter.GetComponent<RectTransform>().localScale = Vector3.zero;
                                }
                                tempTimerText.transform.localScale = Vector3.zero;
                                break;
                            case TypeOfRummy.POINTS_RUMMY:
                                tempTimerText.transform.localScale = Vector3.zero;
                                break;
                            case TypeOfRummy.DEALS_RUMMY:
                                tempTimerText.transform.localScale = Vector3.zero;
                                break;
                            case TypeOfRummy.RAISE_RUMMY:
                                if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND && PlayerController.Inst.AnySeatEmpty())
                                {
                                    WinFooter.GetComponent<RectTransform>().localScale = Vector3.zero;
                                }
                                break;
                            case TypeOfRummy.CLASSIC:
                                tempTimerText.transform.localScale = Vector3.zero;
                                break;
                        }
                        // Texts for the countdown before the next game; PlayingUI keeps its own
                        // copy of the start instruction.
                        StartInstuctionForTimer.GetComponent<UnityEngine.UI.Text>().text = "New Game begins in";
                        tempTimerText.GetComponent<UnityEngine.UI.Text>().text = "New Game Start In Few Seconds......";
                        // Pool and deals hide the close button after a game-over. For other types
                        // the close button is decided later, per player, from the local user's
                        // rematch flag.
                        if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY))
                        {
                            CloseBtn.transform.localScale = Vector3.zero;
                        }
                        PlayingUI.Inst.timerStartInstruction = "New Game begins in";
                        PlayerController.Inst.newGameTypeString = "newgame";
                        LeaveBtn.transform.localScale = Vector3.one;
                        // Makes ResetTimerText leave the temporary timer hidden for pool, deals
                        // and classic.
                        isWinnerDeclared = true;
                        GameObject.Find("PointsTitle").GetComponent<RectTransform>().localScale = Vector3.one;
                        GameObject.Find("ChipsTitle").GetComponent<RectTransform>().localScale = Vector3.one;
                        GameObject.Find("ScoreTitle").GetComponent<RectTransform>().localScale = Vector3.zero;
                    }
                    // Runs for pool after both round-over and game-over; deals updates points only
                    // after a round-over, further below.
                    if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY))
                    {
                        PlayerController.Inst.UpdatePointsOfUser(data);
                    }
                }
                else
                {
                    // Any message kind other than "WinningData": only the close button and no
                    // footer.
                    CloseBtn.transform.localScale = Vector3.one;
                    WinFooter.GetComponent<RectTransform>().localScale = Vector3.zero;
                }
                // Destroys the group bars drawn for the previous board. SetLineOfGroup adds the
                // bars for this board to the same list.
                for (int i = 0; i < BotomList.Count; i++)
                {
                    GameObject.Destroy(BotomList[i]);
                }
                // Rows from the previous showing are hidden too; SetCelldata shows each row it
                // fills, so a board shows only its own players.
                for (int i = 0; i < UserCells.Count; i++)
                {
                    UserCells[i].GetComponent<RectTransform>().localScale = Vector3.zero;
                }
                // "pi" holds one entry per player; entry i fills UserCells[i], so there must be no
                // more entries than rows.
                UserData = data.GetField("pi");
                JSONObject win = data.GetField("win");
                // "win" lists the winners' seat indexes as strings; SetCelldata marks a row as a
                // winner when its seat index matches one of them.
                for (int i = 0; i < win.Count; i++)
                {
                    w_Id.Add(win[i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                }
                string tstStatus = data.GetField("tst").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                // When a deals game ends, the winner list comes from "dealwin" instead of "win".
                // The same swap is repeated after the try block for the animations.
                if( GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY) && tstStatus.Equals("winnerDeclared"))
                {
                    JSONObject w_ID = data.GetField("dealwin");
                    List<string> temp = new List<string>();
                    w_Id.Clear();
                    for (int i = 0; i < w_ID.Count; i++)
                    {
                        temp.Add(w_ID[i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    }
                    w_Id = temp;
                }
                string wildcard = data.GetField("wildCard").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                // Takes the number part of a dash-separated card name, such as "x-7-1" giving 7;
                // SetCelldata marks cards with this number as wild. A name without a dash throws
                // here and skips the whole fill step.
                int WildCardNum = int.Parse(wildcard.Split('-')[1]);
                string wildcardname = wildcard;
                // The sprite name is the wildcard's type and number, without the deck.
                wildcardname = wildcard.Split('-')[0] + "-" + wildcard.Split('-')[1];
                Debug.Log(">>>>>>Wild Card In WD<<<<<<<<::" + wildcardname);
                LastGameJocker.sprite = GameModeManager.Inst.AllCardSprite.Find(x => x.name == wildcardname);


                Debug.LogError("UserDataOnWD>>>>>>>" + UserData.Count.ToString());
                // Fills one row per player entry, with rows numbered from 1 in message order.
                for (int i = 0; i < UserData.Count; i++)
                {
                    // "re_match" is optional; without it the player counts as not asking for a
                    // rematch.
                    bool isRematch = false;
                    if (UserData[i].HasField("re_match"))
                    {
                        isRematch = bool.Parse(UserData[i].GetField("re_match").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    }
                    string UserId = UserData[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    string UserName = UserData[i].GetField("un").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);

                    Debug.Log("UserName::" + UserName + " Rematch::" + isRematch + " UserId::" + GameManager.Inst._userProfile.UserId);
                    // Outside pool and deals, only the local user's own row decides the close
                    // button: it is hidden when that user did not choose a rematch.
                    if (GlobalClass.Inst.typeOfRummy != TypeOfRummy.POOL_RUMMY && GlobalClass.Inst.typeOfRummy != TypeOfRummy.DEALS_RUMMY && UserId == GameManager.Inst._userProfile.UserId)
                    {
                        if (!isRematch)
                        {
                            CloseBtn.transform.localScale = Vector3.zero;
                        }
                        else
                        {
                            CloseBtn.transform.localScale = Vector3.one;
                        }
                    }

                    // "s" is the player status, "ps" the points and "wc" the chips change.
                    // SetCelldata parses Chips as a number, and Points is used only to color the
                    // deadwood bar for deals and classic.
                    string Status = UserData[i].GetField("s").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    string Points = UserData[i].GetField("ps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    string Chips = UserData[i].GetField("wc").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);

                    Debug.LogError("Ps>>>>>>>" + (UserData[i].GetField("ps").ToString()) + "   dps  >> " + UserData[i].GetField("dps").ToString());
                    string score = null;
                    // Deals and classic take the row score from "tdps" and the total from
                    // "tScore". Other types take the score from "ps" and the total from "dps",
                    // except raise, which replaces the total with "pts".
                    if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.CLASSIC))
                    {
                        score = UserData[i].GetField("tdps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    }
                    else
                    {
                        score = UserData[i].GetField("ps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    }
                    string totalScore;
                    if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.CLASSIC))
                    {
                        Debug.Log("<color>Ps >" + UserData[i].GetField("ps").ToString() + "</color>" + "<color=green>   tdps > " + UserData[i].GetField("tdps").ToString() + "</color>");
                        totalScore = UserData[i].GetField("tScore").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                        // For deals and classic, the seat label of the matching player on the
                        // table is also updated to "tdps" followed by " PTS". Matching is by user
                        // id; a player not on the table is skipped.
                        for (int p = 0; p < PlayerController.Inst.playerList.Count; p++)
                        {
                            if (PlayerController.Inst.playerList[p]._playerDetails.userId.Equals(UserData[i].GetField("uid").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry)))
                            {
                                 Debug.Log("<color>Ps >" + UserData[i].GetField("ps").ToString() + "</color>"+"<color=green>   tdps > "+ UserData[i].GetField("tdps").ToString() + "</color>");
                                // This text uses the untrimmed "tdps" value.
                                PlayerController.Inst.playerList[p].UserChips.GetComponent<Text>().text = UserData[i].GetField("tdps").ToString() + " PTS";
                            }
                        }
                    }
                    else
                    {
                        totalScore = UserData[i].GetField("dps").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    }
                    if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.RAISE_RUMMY))
                    {
                        Debug.Log("<color>pts -> </color>" + UserData[i].GetField("pts").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                        totalScore = UserData[i].GetField("pts").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                        Debug.Log("<color>totalScore -> </color>" + totalScore);
                    }
                    // The seat index is what winners are matched against in SetCelldata, not the
                    // user id.
                    int seatIndex = int.Parse(UserData[i].GetField("si").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    string profilePath = UserData[i].GetField("pp").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    JSONObject pureList = new JSONObject(JSONObject.Type.ARRAY);
                    JSONObject seqList = new JSONObject(JSONObject.Type.ARRAY);
                    JSONObject setList = new JSONObject(JSONObject.Type.ARRAY);
                    JSONObject dwdList = new JSONObject(JSONObject.Type.ARRAY);
                    // "dCards" holds the declared hand split into pure sequences, other sequences,
                    // sets and loose deadwood cards. The first three are arrays of groups; "dwd"
                    // is a flat array of cards.
                    pureList = UserData[i].GetField("dCards").GetField("pure");
                    seqList = UserData[i].GetField("dCards").GetField("seq");
                    setList = UserData[i].GetField("dCards").GetField("set");
                    dwdList = UserData[i].GetField("dCards").GetField("dwd");

                    // Each group becomes a list of trimmed card names, with groups kept in message
                    // order. An empty array gives an empty list, so SetCelldata draws nothing for
                    // it.
                    List<List<string>> pure_NameList = new List<List<string>>();
                    if (pureList.Count >= 1)
                    {
                        for (int g = 0; g < pureList.Count; g++)
                        {
                            List<string> temp = new List<string>();
                            for (int j = 0; j < pureList[g].Count; j++)
                            {
                                temp.Add(pureList[g][j].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                            }
                            pure_NameList.Add(temp);
                        }
                    }
                    List<List<string>> seq_NameList = new List<List<string>>();
                    if (seqList.Count >= 1)
                    {
                        for (int g = 0; g < seqList.Count; g++)
                        {
                            List<string> temp = new List<string>();
                            for (int j = 0; j < seqList[g].Count; j++)
                            {
                                temp.Add(seqList[g][j].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                            }
                            seq_NameList.Add(temp);
                        }
                    }
                    List<List<string>> set_NameList = new List<List<string>>();
                    if (setList.Count >= 1)
                    {
                        for (int g = 0; g < setList.Count; g++)
                        {
                            List<string> temp = new List<string>();
                            for (int j = 0; j < setList[g].Count; j++)
                            {
                                temp.Add(setList[g][j].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                            }
                            set_NameList.Add(temp);
                        }
                    }
                    // Deadwood stays a single flat list; SetCelldata lays it out and underlines it
                    // as one group.
                    List<string> dwd_NameList = new List<string>();
                    if (dwdList.Count >= 1)
                    {
                        for (int g = 0; g < dwdList.Count; g++)
                        {
                            dwd_NameList.Add(dwdList[g].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                        }
                    }

                    // The sequence list is passed in the impure-list position, and cards are laid
                    // out in the order pure, sequence, set, deadwood.
                    SetCelldata(i + 1, UserCells[i], UserName, UserId, Status, Points, Chips, pure_NameList, seq_NameList, set_NameList, dwd_NameList,w_Id, seatIndex, score, totalScore, WildCardNum, profilePath);
                }                
                // Reached only if every row filled without an exception; an exception leaves the
                // playing status unchanged.
                PlayerController.Inst._playingStatus = PlayingStatus.Stop;
            }
            catch (Exception e)
            {
                // Exceptions end the fill step for the remaining rows but not the coroutine, which
                // still opens the board below.
                MonoBehaviour.print("<Color=red> Winner Data Exception  >>>>> </Color>" + e.ToString());
            }

            // "tst" and "pv" are read again here, outside the try, so a message without them
            // throws from the coroutine itself.
            if (name.Equals("WinningData"))
            {
                string finishtst = data.GetField("tst").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                string totalwinningvalue = data.GetField("pv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                // Round-over for pool and deals opens the board at once. Deals also updates the
                // players' points here, while pool already did so in the fill step.
                if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY) && finishtst.Equals("roundWinnerDeclared"))
                {
                    OpenUi(Vector3.one);
                }
                else if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY) && finishtst.Equals("roundWinnerDeclared"))
                {
                    Debug.Log("<color=blue>♥ ♥ ♥ ♥ ♥ ♥ </color><color>" + finishtst + "</color>");

                    OpenUi(Vector3.one);

                    if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY))
                    {
                        PlayerController.Inst.UpdatePointsOfUser(data);
                    }
                }
                else
                {
                    Debug.Log("<color=green>♥ ♥ ♥ WINNER ♥ ♥ ♥ </color>" + "<color>" + finishtst + "  </color>" + totalwinningvalue +" w_Id "+ w_Id);
                    // Game-over path: the winner list is swapped to "dealwin" again for deals,
                    // because w_Id here is the same list that the fill step may have replaced.
                    if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY))
                    {
                        JSONObject w_ID = data.GetField("dealwin");
                        List<string> temp = new List<string>();
                        w_Id.Clear();
                        for (int i = 0; i < w_ID.Count; i++)
                        {
                            temp.Add(w_ID[i].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                        }
                        w_Id = temp;
                        Debug.Log("<color=green>♥ ♥ ♥ DEAL WINNER ♥ ♥ ♥ </color>" + "w_Id " + w_Id);
                        for (int i = 0; i < w_Id.Count; i++)
                        {
                            Debug.Log("<color=green>♥ ♥ ♥ DEAL WINNER IDS ♥ ♥ ♥ </color>" + w_Id[i]);
                        }

                        Debug.Log("<color=green>♥ ♥ ♥ User Seat Index ♥ ♥ ♥ </color>" + GameManager.Inst._userProfile.UserSeatIndex);
                        // Compares the first deal winner with the local user's seat index; the
                        // outcome is only logged.
                        if (w_Id[0].ToString().Equals(GameManager.Inst._userProfile.UserSeatIndex.ToString()))
                        {
                            Debug.Log("<color=green>♥ ♥ ♥ You have finished the game in 1nd position. ♥ ♥ ♥ </color>");
                        }
                        else
                        {
                            Debug.Log("<color=red>♥ ♥ ♥ You have finished the game in 2nd position. ♥ ♥ ♥ </color>");
                        }
                    }
                    // Each yield waits for the PlayerController coroutine to finish, so the winner
                    // animation runs fully before the chips-cut animation.
                    yield return StartCoroutine(PlayerController.Inst.ShowWinnerAnim(w_Id));

                    // UserData is still the "pi" array when the fill step got that far. If it
                    // threw before reading "pi", this gets the empty array created at the start.
                    yield return StartCoroutine(PlayerController.Inst.ShowChipsCutAnim(UserData, w_Id, totalwinningvalue));

                    // Invoke calls the private OpenWinningUi by name after 4 seconds of scaled
                    // time; renaming that method breaks this call without a compile error.
                    Invoke("OpenWinningUi", 4f);
                }
            }
            else
            {
                OpenUi(Vector3.one);
            }
        }

        /// <summary>
        /// Delayed open after a game-over. It also puts invite buttons on user profiles in
        /// play-with-friend, when the next step is a new game.
        /// </summary>
        private void OpenWinningUi()
        {
            OpenUi(Vector3.one);

            if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND && PlayerController.Inst.newGameTypeString == "newgame")
            {
                PlayerController.Inst.SetInviteBtnOnUserProfile();
            }
        }

        /// <summary>
        /// Fills one scoreboard row: result text, score columns for the rummy type, and the
        /// declared cards laid out in groups with a bar under each. All work except the chips parse
        /// sits in a try, and the row is made visible at the end even when that try fails.
        /// </summary>
        internal void SetCelldata(int num, ScoreBoardCell userCell, string userName, string userId, string userStatus, string userPoint, string userChips, List<List<string>> pureNameList, List<List<string>> impureNameList, List<List<string>> setNameList, List<string> dwdNameList, List<string> WinnerIds, int seatIndex, string score, string totalScore, int WildCardNum, string profilePath)
        {
            Debug.LogError(Time.time + "<Color=Blue>Num>>>>>>>>>>" + num + "Score>>>>>>" + score + "   total Score "+totalScore + ">>>>>>userChips" + userChips + ">>>>>>>userPoint>>>>></Color>" + userPoint);
            Debug.LogError(Time.time + "<Color=Blue> WinnerIds.Count>>>>>>>>>>" + WinnerIds.Count);
            // Parsed with the invariant culture, so "12.5" reads as twelve and a half on any
            // device locale. It is outside the try, so a non-number throws to
            // OnReceiveWinningData, and this row and all later rows stay hidden.
            float chipsInt = float.Parse(userChips, CultureInfo.InvariantCulture);
            // The win label is hidden first and shown again only for a winner below.
            userCell.winlbl.GetComponent<RectTransform>().localScale = Vector3.zero;

            userCell.SetProfile(profilePath);
            bool isWinner = false;
            try
            {
                // A player wins when any winner id equals the seat index as text; for seat 2 the
                // list must contain "2".
                for (int i = 0; i < WinnerIds.Count; i++)
                {
                    if (WinnerIds[i].Equals(seatIndex.ToString()))
                    {
                        isWinner = true;
                    }
                }
                // Only "playing" and "declare" can show WON or DRAW; any other status shows its
                // own text.
                if (userStatus.Equals("playing") || userStatus.Equals("declare"))
                {
                    if (isWinner)
                    {
                        // Two or more winners make every winner row read DRAW. For example,
                        // winners ["1","3"] make seats 1 and 3 DRAW and all others LOST.
                        if (WinnerIds.Count >= 2)
                        {
                            userCell.Result.GetComponent<Text>().text = "DRAW";
                            userCell.winlbl.GetComponent<RectTransform>().localScale = Vector3.one;
                            userCell.ArrowIcon.GetComponent<UnityEngine.UI.Image>().sprite = GameModeManager.Inst.Table;
                        }
                        else
                        {
                            userCell.Result.GetComponent<Text>().text = "WON";
                            userCell.winlbl.GetComponent<RectTransform>().localScale = Vector3.one;
                            userCell.ArrowIcon.GetComponent<UnityEngine.UI.Image>().sprite = GameModeManager.Inst.Table;
                        }
                    }
                    else
                    {
                        // In pool, a loser whose total is above GameManager's pool limit shows
                        // ELIMINATED instead of LOST. With a limit of 101, a total of 102 is
                        // eliminated and 101 is not. The total must parse as an integer, or the
                        // try aborts.
                        if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY))
                        {
                            if (Int32.Parse(totalScore) > GameManager.Inst.poolRummyPoint)
                            {
                                userStatus = "eliminated";
                            }
                            else
                            {
                                userStatus = "LOST";
                            }
                        }
                        else
                        {
                            userStatus = "LOST";
                        }
                        userCell.Result.GetComponent<Text>().text = userStatus.ToUpper();
                        userCell.winlbl.GetComponent<RectTransform>().localScale = Vector3.zero;
                        userCell.ArrowIcon.GetComponent<UnityEngine.UI.Image>().sprite = GameModeManager.Inst.Table;
                    }
                }
                else
                {
                    // Other statuses are shown in upper case after these renames, so "standup"
                    // shows STAND UP and "drop" shows DROPPED. In pool, going over the limit
                    // overrides either one with ELIMINATED.
                    if (userStatus.Equals("standup"))
                    {
                        userStatus = "stand up";
                    }
                    if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY))
                    {
                        if (Int32.Parse(totalScore) > GameManager.Inst.poolRummyPoint)
                        {
                            userStatus = "eliminated";
                        }
                    }
                    if (userStatus == "drop")
                    {
                        userStatus = "Dropped";
                    }
                    // The leave button comes back only for the local user's own eliminated pool
                    // row.
                    if (userStatus == "eliminated" && GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY) && userId == GameManager.Inst._userProfile.UserId)
                    {
                        LeaveBtn.transform.localScale = Vector3.one;
                    }
                    userCell.Result.GetComponent<Text>().text = userStatus.ToUpper();
                    userCell.winlbl.GetComponent<RectTransform>().localScale = Vector3.zero;
                    userCell.ArrowIcon.GetComponent<UnityEngine.UI.Image>().sprite = GameModeManager.Inst.Table;
                }
                userCell.UserName.GetComponent<Text>().text = userName;
                userCell.Index.GetComponent<Text>().text = num.ToString();
                // Picks which score columns show. In a new round, deals, raise and classic show
                // points and total with the header "TOTAL SCORE". After a game they show points
                // and the chips amount with the header "AMOUNT". Pool shows only the total in a
                // new round, and points and the formatted amount after a game.
                switch (GlobalClass.Inst.typeOfRummy)
                {
                    case TypeOfRummy.POINTS_RUMMY:
                        // Both points-rummy branches show the same columns; only the game-over
                        // branch writes the chips text.
                        if (PlayerController.Inst.newGameTypeString == "newround")
                        {
                            userCell.FinalScore.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            userCell.TotalScore.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            userCell.Points.GetComponent<RectTransform>().localScale = Vector3.one;
                            userCell.ChipsBg.GetComponent<RectTransform>().localScale = Vector3.one;

                            userCell.FinalScore.GetComponent<Text>().text = totalScore;
                            userCell.Points.GetComponent<Text>().text = score;
                            userCell.TotalScore.GetComponent<Text>().text = totalScore;
                        }
                        else
                        {
                            userCell.FinalScore.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            userCell.TotalScore.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            userCell.Points.GetComponent<RectTransform>().localScale = Vector3.one;
                            userCell.ChipsBg.GetComponent<RectTransform>().localScale = Vector3.one;
                            userCell.Points.GetComponent<Text>().text = totalScore;
                            userCell.Points.GetComponent<Text>().text = score;
                            userCell.TotalScore.GetComponent<Text>().text = totalScore;

                            Debug.Log("POINTS_RUMMY----♥--- chipsInt - " + chipsInt);
                            Debug.Log("POINTS_RUMMY----♥--- score - " + score);
                            // Positive amounts get a "+" sign: 25 shows "+25", while 0 and -10
                            // show as they are.
                            if (chipsInt > 0)
                            {
                                userCell.UserChips.GetComponent<Text>().text = "+" + chipsInt;
                            }
                            else
                            {
                                Debug.Log("POINTS_RUMMY----♥---- " + chipsInt);
                                userCell.UserChips.GetComponent<Text>().text = chipsInt.ToString();
                            }
                        }
                        break;
                    case TypeOfRummy.DEALS_RUMMY:
                    case TypeOfRummy.RAISE_RUMMY:
                    case TypeOfRummy.CLASSIC:
                        if (PlayerController.Inst.newGameTypeString == "newround")
                        {
                            userCell.FinalScore.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            userCell.TotalScore.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                            userCell.Points.GetComponent<RectTransform>().localScale = Vector3.one;
                            userCell.ChipsBg.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            // The column header is shared by all rows, so the last row filled
                            // decides it.
                            GameObject.Find("ChipsTitle").GetComponent<Text>().text = "TOTAL SCORE";
                            userCell.FinalScore.GetComponent<Text>().text = totalScore;
                            userCell.Points.GetComponent<Text>().text = score;
                            userCell.TotalScore.GetComponent<Text>().text = totalScore;
                        }
                        else
                        {
                            userCell.FinalScore.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            userCell.Points.GetComponent<RectTransform>().localScale = Vector3.one;
                            userCell.ChipsBg.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            GameObject.Find("ChipsTitle").GetComponent<Text>().text = "AMOUNT";
                            userCell.ChipsBg.GetComponent<RectTransform>().localScale = Vector3.one;
                            userCell.TotalScore.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            userCell.Points.GetComponent<Text>().text = totalScore;
                            userCell.Points.GetComponent<Text>().text = score;
                            userCell.TotalScore.GetComponent<Text>().text = totalScore;

                            if (chipsInt > 0)
                            {
                                userCell.UserChips.GetComponent<Text>().text = "+" + chipsInt;
                            }
                            else
                            {
                                Debug.Log("DEALS_RUMMY----♦---- " + chipsInt);
                                userCell.UserChips.GetComponent<Text>().text = chipsInt.ToString();
                            }

                        }
                        break;
                    case TypeOfRummy.POOL_RUMMY:
                        // A pool round-over shows only the running total in FinalScore, and the
                        // points and chips columns are hidden.
                        if (PlayerController.Inst.newGameTypeString == "newround")
                        {
                            userCell.FinalScore.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                            userCell.Points.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            userCell.ChipsBg.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            userCell.FinalScore.GetComponent<Text>().text = totalScore;
                        }
                        else
                        {
                            userCell.FinalScore.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
                            userCell.Points.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                            userCell.ChipsBg.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                            userCell.Points.GetComponent<Text>().text = totalScore;
                            if (chipsInt > 0)
                            {
                                // Pool amounts go through GameManager's formatting after the float
                                // is turned back into a double through its string form.
                                userCell.UserChips.GetComponent<Text>().text = "+" + GameManager.Inst.GetFormatedValue(double.Parse(chipsInt.ToString()));
                            }
                            else
                            {
                                userCell.UserChips.GetComponent<Text>().text = GameManager.Inst.GetFormatedValue(double.Parse(chipsInt.ToString()));
                            }
                        }
                        break;
                }
                // Card layout state, shared by all four groups so that cards run on in one line.
                // seat is the x of the current card, num2 is the step to the next card, and k is
                // the next unused card slot under CardsRect.
                float num2 = 0f;
                // The first card sits at this x because num2 is still zero when it is placed.
                float seat = -117f;
                int k = 0;

                // Each card takes slot k in order. Its child 0, the wild marker, is shown when the
                // card number equals the game's wild card number and the type part is not "j".
                // Within a group each next card is 14 further right, and a new group starts 30
                // past the last card. For a pure group of 3 then a sequence of 2, x goes -117,
                // -103, -89, then -59, -45.
                if (pureNameList.Count >= 1)
                {
                    for (int i = 0; i < pureNameList.Count; i++)
                    {
                        List<GameObject> group = new List<GameObject>();
                        for (int j = 0; j < pureNameList[i].Count; j++)
                        {
                            // Card names are dash-separated, and the sprite key keeps only the
                            // first two parts. A name without a second part throws here and leaves
                            // the rest of the row unfilled.
                            string[] cardname = pureNameList[i][j].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry).Split('-');
                            string cardName = cardname[0] + '-' + cardname[1];
                            int cardNum = int.Parse(cardname[1]);

                            string cardsuit = cardname[0];
                            if (cardNum == WildCardNum && cardsuit != "j")
                            {
                                userCell.CardsRect.gameObject.transform.GetChild(k).transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;

                            }
                            else
                            {
                                userCell.CardsRect.gameObject.transform.GetChild(k).transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                            }
                            userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ITLIONGC.Inst.GetSprite(cardName.ToString());
                            // num2 is 0 for the first card of the row, 14 inside a group and 30
                            // after a group ends.
                            seat += num2;
                            userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(seat, userCell.CardsRect.GetComponent<RectTransform>().localPosition.y, userCell.CardsRect.GetComponent<RectTransform>().localPosition.z);
                            group.Add(userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject);
                            num2 = 14f;
                            k++;
                        }
                        // Pure sequences, sequences and sets are always underlined green; only the
                        // deadwood group can get red.
                        SetLineOfGroup(group, userCell.CardsRect.gameObject.transform, Color.green);
                        num2 = 30f;
                    }
                }
                // Same layout as the pure groups, continuing from the current seat and slot k.
                if (impureNameList.Count >= 1)
                {
                    for (int i = 0; i < impureNameList.Count; i++)
                    {
                        List<GameObject> group = new List<GameObject>();
                        for (int j = 0; j < impureNameList[i].Count; j++)
                        {
                            string[] cardname = impureNameList[i][j].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry).Split('-');
                            string cardName = cardname[0] + '-' + cardname[1];
                            int cardNum = int.Parse(cardname[1]);
                            string cardsuit = cardname[0];

                            if (cardNum == WildCardNum && cardsuit != "j")
                            {
                                userCell.CardsRect.gameObject.transform.GetChild(k).transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;

                            }
                            else
                            {
                                userCell.CardsRect.gameObject.transform.GetChild(k).transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                            }
                            userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ITLIONGC.Inst.GetSprite(cardName.ToString());
                            seat += num2;
                            userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(seat, userCell.CardsRect.GetComponent<RectTransform>().localPosition.y, userCell.CardsRect.GetComponent<RectTransform>().localPosition.z);
                            group.Add(userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject);
                            num2 = 14f;
                            k++;
                        }
                        SetLineOfGroup(group, userCell.CardsRect.gameObject.transform, Color.green);
                        num2 = 30f;
                    }
                }

                // Sets continue the same slots and x after the sequences.
                if (setNameList.Count >= 1)
                {
                    for (int i = 0; i < setNameList.Count; i++)
                    {
                        List<GameObject> group = new List<GameObject>();
                        for (int j = 0; j < setNameList[i].Count; j++)
                        {
                            string[] cardname = setNameList[i][j].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry).Split('-');
                            string cardName = cardname[0] + '-' + cardname[1];
                            int cardNum = int.Parse(cardname[1]);
                            string cardsuit = cardname[0];

                            if (cardNum == WildCardNum && cardsuit != "j")
                            {
                                userCell.CardsRect.gameObject.transform.GetChild(k).transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;

                            }
                            else
                            {
                                userCell.CardsRect.gameObject.transform.GetChild(k).transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                            }
                            userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ITLIONGC.Inst.GetSprite(cardName.ToString());
                            seat += num2;
                            userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(seat, userCell.CardsRect.GetComponent<RectTransform>().localPosition.y, userCell.CardsRect.GetComponent<RectTransform>().localPosition.z);
                            group.Add(userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject);
                            num2 = 14f;
                            k++;
                        }
                        SetLineOfGroup(group, userCell.CardsRect.gameObject.transform, Color.green);
                        num2 = 30f;
                    }
                }

                // Deadwood is laid out as one group after all melds. The number of cards across
                // all groups must not exceed the slots under CardsRect, since GetChild(k) throws
                // past the last one.
                if (dwdNameList.Count >= 1)
                {
                    List<GameObject> group = new List<GameObject>();
                    for (int j = 0; j < dwdNameList.Count; j++)
                    {
                        string[] cardname = dwdNameList[j].ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry).Split('-');
                        string cardName = cardname[0] + '-' + cardname[1];
                        int cardNum = int.Parse(cardname[1]);
                        string cardsuit = cardname[0];

                        if (cardNum == WildCardNum && cardsuit != "j")
                        {
                            userCell.CardsRect.gameObject.transform.GetChild(k).transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;

                        }
                        else
                        {
                            userCell.CardsRect.gameObject.transform.GetChild(k).transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
                        }
                        userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ITLIONGC.Inst.GetSprite(cardName.ToString());
                        seat += num2;
                        userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(seat, userCell.CardsRect.GetComponent<RectTransform>().localPosition.y, userCell.CardsRect.GetComponent<RectTransform>().localPosition.z);
                        group.Add(userCell.CardsRect.gameObject.transform.GetChild(k).transform.gameObject);
                        num2 = 14f;
                        k++;
                    }
                    Debug.LogError("<Color=yellow>DwdList11111>>>>>>>>></Color>" + GlobalClass.Inst.typeOfRummy.ToString());
                    // The deadwood bar is green when the player's points are "0" and red
                    // otherwise. Points and raise rummy check the row score, deals and classic
                    // check "ps", and pool checks the row score. Other types draw no bar for
                    // deadwood.
                    switch (GlobalClass.Inst.typeOfRummy)
                    {
                        case TypeOfRummy.POINTS_RUMMY:                          
                        case TypeOfRummy.RAISE_RUMMY:
                            Debug.Log("<Color=yellow>RAISE_RUMMY DwdList -> Score - ></Color>" + score);
                            if (score.Equals("0"))
                            {
                                SetLineOfGroup(group, userCell.CardsRect.gameObject.transform, Color.green);
                            }
                            else
                            {
                                SetLineOfGroup(group, userCell.CardsRect.gameObject.transform, Color.red);
                            }
                            break;

                        case TypeOfRummy.DEALS_RUMMY:

                            Debug.LogError("<Color=yellow>DwdList22222 User point>>>>>>>>></Color>" + userPoint);
                            if (userPoint.Equals("0"))
                            {
                                Debug.LogError("<Color=yellow>DwdList3333 User point>>>>>>>>></Color>" + userPoint);
                                SetLineOfGroup(group, userCell.CardsRect.gameObject.transform, Color.green);
                            }
                            else
                            {
                                SetLineOfGroup(group, userCell.CardsRect.gameObject.transform, Color.red);
                            }

                            break;
                        case TypeOfRummy.POOL_RUMMY:
                            Debug.LogError("<Color=yellow>DwdList22222>>>>>>>>> Score >>></Color>" + score);
                            if (score.Equals("0"))
                            {
                                SetLineOfGroup(group, userCell.CardsRect.gameObject.transform, Color.green);
                            }
                            else
                            {
                                SetLineOfGroup(group, userCell.CardsRect.gameObject.transform, Color.red);
                            }
                            break;
                        case TypeOfRummy.CLASSIC:

                            Debug.LogError("<Color=yellow>DwdList22222 User point>>>>>>>>></Color>" + userPoint);
                            if (userPoint.Equals("0"))
                            {
                                Debug.LogError("<Color=yellow>DwdList3333 User point>>>>>>>>></Color>" + userPoint);
                                SetLineOfGroup(group, userCell.CardsRect.gameObject.transform, Color.green);
                            }
                            else
                            {
                                SetLineOfGroup(group, userCell.CardsRect.gameObject.transform, Color.red);
                            }

                            break;

                    }
                }
            }
            catch (Exception e)
            {
                // Logged only; the row is still shown below with whatever was filled before the
                // failure.
                MonoBehaviour.print("<Color=red>UserCell Exception       ></Color>" + e.ToString());
            }
            // Makes the row visible after filling. Rows for seats missing from the message keep
            // the zero scale set in OnReceiveWinningData.
            userCell.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        /// <summary>
        /// Creates one bar from the "bottomLine" prefab under a card group, centered between its
        /// first and last card, and records it in BotomList. The group must hold at least one card,
        /// since its first element is read.
        /// </summary>
        private void SetLineOfGroup(List<GameObject> _cardList, Transform parent, Color _color)
        {

            // num is the per-card width step. Groups of 1 or 2 have fixed widths, so the later
            // else setting 14.5 for them has no effect. Groups of 3 to 7 use the listed steps, 10
            // uses 16, and 8, 9 and 11 or more use 14.5.
            float num = 24f;
            if (_cardList.Count == 1)
            {
                num = 25f;
            }
            if (_cardList.Count == 2)
            {
                num = 39f;
            }
            if (_cardList.Count == 3)
            {
                num = 26f;
            }
            else if (_cardList.Count == 4)
            {
                num = 21.5f;
            }
            else if (_cardList.Count == 5)
            {
                num = 19f;
            }
            else if (_cardList.Count == 6)
            {
                num = 17.8f;
            }
            else if (_cardList.Count == 7)
            {
                num = 17f;
            }
            else if (_cardList.Count == 10)
            {
                num = 16f;
            }
            else
            {
                num = 14.5f;
            }
            // For a single card the bar sits under that card. Otherwise the calibration cancels
            // out, so the bar sits at the midpoint of the first and last card: cards at -117 and
            // -89 give -103.
            float lineXPos = 0f;
            if (_cardList.Count == 1)
            {
                lineXPos = _cardList[0].gameObject.GetComponent<RectTransform>().anchoredPosition3D.x;
            }
            else
            {
                for (int i = 0; i < _cardList.Count; i++)
                {
                    Vector3 gPos1 = _cardList[0].gameObject.GetComponent<RectTransform>().anchoredPosition3D;
                    Vector3 gPos2 = _cardList[_cardList.Count - 1].gameObject.GetComponent<RectTransform>().anchoredPosition3D;
                    float widthCalibration = 12.5f;
                    float distance1 = gPos1.x - widthCalibration;
                    lineXPos = (gPos2.x + widthCalibration + distance1) / 2;
                }
            }
            // Width is one step wider than num for each gap between cards. Three cards give 2 × 27
            // = 54 and four give 3 × 22.5 = 67.5, while one and two cards use 25 and 39.
            float width;
            if (_cardList.Count == 1)
            {
                width = 25f;
            }
            else
            {
                if (_cardList.Count == 2)
                {
                    width = 39;
                }
                else
                {
                    width = _cardList.Count - 1;
                    width *= num + 1;
                }
            }
            // Find returns the first prefab named "bottomLine" in GameModeManager's list; the bar
            // becomes a child of the card container.
            GameObject bottomLine = UnityEngine.Object.Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "bottomLine"));
            bottomLine.transform.SetParent(parent.transform);
            bottomLine.GetComponent<RectTransform>().localPosition = new Vector3(lineXPos, -21f, 0f);
            // Sits a fixed distance below the cards and is stretched slightly wider by this scale.
            bottomLine.GetComponent<RectTransform>().localScale = new Vector3(1.04f, 1f, 1f);
            bottomLine.GetComponent<RectTransform>().sizeDelta = new Vector2(width, bottomLine.GetComponent<RectTransform>().sizeDelta.y);
            bottomLine.GetComponent<UnityEngine.UI.Image>().color = _color;
            // Tracked so the next OnReceiveWinningData can destroy it.
            BotomList.Add(bottomLine);
        }
        /// <summary>
        /// Opens the scoreboard with scale one or closes it with zero. Either way it first closes
        /// the pop-up, settings, game information, sound settings and problem-report panels.
        /// </summary>
        public void OpenUi(Vector3 scale)
        {
            PlayingPopUp.Inst.ClosePopUp();
            Settings.Inst.CloseSetting();
            GameInformation.Inst.OpenUi(Vector3.zero);
            GameSettingsSound.Inst.OpenUi(Vector3.zero);
            ReportAProlem.Inst.OpenUi(Vector3.zero);
            // Uses the name that OnReceiveWinningData gave this object.
            if (name.Equals("LastDeal"))
            {
                GetComponent<RectTransform>().localScale = Vector3.zero;
            }
            
            // Opening a live result re-enables the playing buttons and hides the chips-to-cut
            // display for every table player.
            if (name.Equals("WinningData") &&scale.x>0)
            {
                PlayingUI.Inst.EnablePlayingBtn(true);
                for (int i = 0; i < PlayerController.Inst.playerList.Count; i++)
                {
                    PlayerController.Inst.playerList[i].ShowChipsToCut(Vector3.zero);
                }
            }
            // Both the parent and the panel are scaled, so the parent's backdrop opens and closes
            // with the board.
            transform.parent.GetComponent<RectTransform>().localScale = scale;
            GetComponent<RectTransform>().localScale = scale;
             // Stops GameModeManager's pending or repeating "CheckUserStatus" invokes on every
             // open and close.
             GameModeManager.Inst.CancelInvoke("CheckUserStatus");

        }
        /// <summary>
        /// Plays the click sound and closes the board. For a live result it first resets play for a
        /// new round through GameManager; other kinds only close.
        /// </summary>
        public void OnClickCloseBtn()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            if (name.Equals("WinningData"))
            {
                GameManager.Inst.ResetPlayingForNewRound();
            }
            OpenUi(Vector3.zero);
        }
    }
}
