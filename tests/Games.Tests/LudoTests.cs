/*
 * Drives the Ludo client as the user and the server would. Launch resets the global state GS.Inst
 * and the static event delegates of LudoMatchController, then starts a Player on a player data
 * file; Do feeds it commands such as server messages, waits, key presses and method calls. The
 * client's requests are read back from Printed as "client: req" lines and checked with Sent and
 * Count, while the scene is read through objects found by name. Table brings a match to where
 * turns begin: signed up, seated at t1 with the opponent at seat 2, the countdown over and output
 * cleared. Uts, Rc and Mut build the turn start, dice result and move messages, whose position
 * arrays use −1 for a token at home.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>Ludo, driven as the user and the server drive it (messages are written with ' for ").</summary>
    public class LudoTests : PlayerTest
    {
        /// <summary>
        /// Positions for all four tokens of one seat. −1 keeps a token in its home slot, as L4 and
        /// L9 show.
        /// </summary>
        const string Home = "[-1,-1,-1,-1]";
        /// <summary>
        /// Table info for t1 with two seats in play. Only the own user u1 sits there, at seat 0, so
        /// the opponent arrives later through Jt.
        /// </summary>
        const string Gti = "server {'en':'GTI','data':{'_id':'t1','maxSeat':2,'gameType':'classic','bootValue':10,'playerInfo':[{'seatIndex':0,'userId':'u1','TCount':0,'score':0,'diceValuePosition':[-1,-1,-1,-1],'userInf':{'_id':'u1','userName':'Me','profilePic':'avatar1'}}]}}";
        /// <summary>
        /// The opponent u2 joining at seat 2.
        /// </summary>
        const string Jt = "server {'en':'JT','data':{'_id':'u2','userName':'Bot','profilePic':'avatar2','seatIndex':2,'TCount':0}}";
        /// <summary>
        /// The harness player that the helpers act on. Launch replaces it.
        /// </summary>
        Player P;

        /// <summary>
        /// A non-empty table makes the client ask to rejoin, as L3 shows with an RJT request. type
        /// is the game_type_name that chooses the mode panel.
        /// </summary>
        static string SignUp(string type = "classic", string table = "", string gameType = "classic") =>
            "server {'en':'SIGNUP','data':{'_id':'u1','tbId':'" + table + "','gameType':'" + gameType + "','game_type_name':'" + type + "','rules':['Six to leave','Stars are safe']}}";

        /// <summary>
        /// A turn start for the given seat, with both seats' token positions. Seat 0 carries TCount
        /// 1, seat 2 TCount 2, and tt is 30.
        /// </summary>
        static string Uts(int turn, string mine = Home, string bot = Home) =>
            $"server {{'en':'UTS','data':{{'seatIndex':{turn},'diceValue':0,'IsTtsix':false,'tt':30,'is_kill':false,'tb_data':[{{'seatIndex':0,'TCount':1,'score':0,'diceValuePosition':{mine}}},{{'seatIndex':2,'TCount':2,'score':0,'diceValuePosition':{bot}}}]}}}}";

        /// <summary>
        /// A dice result for the seat, with ak_si set to the same seat.
        /// </summary>
        static string Rc(int seat, int value) => $"server {{'en':'RC','data':{{'seatIndex':{seat},'ak_si':{seat},'diceValue':{value}}}}}";

        /// <summary>
        /// A move echo: the seat moves the given token by the dice value.
        /// </summary>
        static string Mut(int seat, int value, int token) => $"server {{'en':'MUT','data':{{'seatIndex':{seat},'diceValue':{value},'token':{token}}}}}";

        /// <summary>A fresh app: the global state and the match controller's static events start empty, as in a new process.</summary>
        Player Launch(string file)
        {
            // A new global state replaces the one an earlier test left.
            GS.Inst = new GS();
            // Clears every non-public static delegate field of the match controller, so no handler
            // from an earlier test still runs.
            foreach (var f in typeof(LudoMatchController).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
            return P = new Player(file, false);
        }

        Player Ludo(string game = "ludo") => Launch("player/data/" + game + ".json");

        /// <summary>Signed up and seated at t1 (you at seat 0, Bot at seat 2), the countdown over.</summary>
        Player Table(string game = "ludo")
        {
            Ludo(game);
            // The point game signs up with type pointGame. RTS starts a four-second countdown with
            // a boot collection delay of 2, and L6 shows that two seconds are enough for the table
            // to unlock.
            Do(SignUp(game == "pointgame" ? "pointGame" : "classic"), Gti, Jt, "server {'en':'RTS','data':{'rts':1,'totalTime':4,'cbDelay':2}}", "wait 2");
            // Output is cleared so the counts and Sent checks in a test see only what follows.
            Clear();
            return P;
        }

        void Do(params string[] lines)
        {
            // Every ' becomes " before the command is given, so no literal single quote can be
            // sent.
            foreach (var line in lines) P.Command(line.Replace('\'', '"'));
        }

        void Clear() => Output.GetStringBuilder().Clear();

        /// <summary>
        /// A substring match, so json may be just the start of a longer request, as L1 uses it.
        /// </summary>
        bool Sent(string json) => Printed.Contains("client: req " + json.Replace('\'', '"'));

        /// <summary>
        /// The closing quote after the event name makes the match exact, so one event name never
        /// counts another that merely starts with it.
        /// </summary>
        int Count(string en) => Printed.Split('\n').Count(l => l.StartsWith("client: req {\"en\":\"" + en + "\""));

        /// <summary>
        /// Finds inactive objects too, and throws if no object has the name.
        /// </summary>
        static GameObject Obj(string name) => Runtime.Objects.First(g => g.name == name);

        static T Get<T>(string name) => Obj(name).GetComponent<T>();

        static LudoPlayer Token(string name) => Get<LudoPlayer>(name);

        /// <summary>
        /// A token is on a square only if the square lists it and both share one position.
        /// </summary>
        static bool On(string square, string token) => Get<LudoBoxProperty>(square).PlayerAdd.Contains(Token(token)) && Obj(square).transform.position == Obj(token).transform.position;

        static string Text(string name) => Get<Text>(name).text;

        [Theory]
        [InlineData("ludo", "classic", "ClassicModePanel", "PointGameModePanel")]
        [InlineData("pointgame", "pointGame", "PointGameModePanel", "ClassicModePanel")]
        public void L1_SignUpOnConnectAndItsReplySetsTheUserTheRulesAndTheLayout(string game, string type, string shown, string hidden)
        {
            // On connect, the client signs up with the player data's fields before any server
            // message arrives.
            Ludo(game);
            Assert.True(Sent("{'en':'SIGNUP','data':{'con_id':'1','winning_amount':'30','user_avatar':'http://127.0.0.1:3000/avatar/101.png','no_of_spot':'4'"));
            Assert.Contains("'user_id':'101','user_name':'Asha'".Replace('\'', '"'), Printed);
            // The game type name is ludo for the ludo file and pointGame for the point game,
            // followed by fixed creator, timer and reconnection values.
            Assert.Contains("'game_type_name':'".Replace('\'', '"') + (game == "ludo" ? "ludo" : "pointGame") + "\",\"is_creator\":\"No\",\"contest_timer\":\"600\",\"fromBackground\":false,\"reconnection\":false", Printed);
            // The reply sets the user id and leaves the seat at −1 until table info seats the
            // user. It joins the rules with blank lines and shows one mode panel, and with no
            // table id no RJT is sent.
            Do(SignUp(type));
            Assert.Equal("u1", GS.Inst.userinfo.ID);
            Assert.Equal(-1, GS.Inst.userinfo.Player_Seat);
            Assert.Equal("Six to leave\n\nStars are safe", Text("Rules"));
            Assert.True(Obj(shown).activeSelf);
            Assert.False(Obj(hidden).activeSelf);
            Assert.Equal(0, Count("RJT"));
        }

        [Fact]
        public void L2_LostHeartbeatsOpenThePopupCloseTheSocketAndItReconnectsAndSignsUpAgain()
        {
            Table();
            // Heartbeat requests are printed only while this flag is set.
            GameServer.PrintHeartbeats = true;
            // Within 3.1 s a heartbeat goes out and the socket is running.
            Do("wait 3.1");
            Assert.True(Sent("{'en':'hb','data':{'id':0}}"));
            Assert.Equal(Socket_Connection.SocketState.Running, Socket_Connection.Instance.socketState);
            // Six seconds offline open the no-internet popup and the loader.
            Do("offline", "wait 6");
            Assert.Equal(Vector3.one, Obj("NoInternetPopup").transform.localScale);
            Assert.Equal(Vector3.one, LudoLoading.Inst.transform.localScale);
            Assert.Contains("No Internet available", Printed);
            Clear();
            // Back online, the popup closes and the client signs up again for table t1 as a
            // reconnection.
            Do("online", "wait 2");
            Assert.Equal(Vector3.zero, Obj("NoInternetPopup").transform.localScale);
            Assert.Contains("'tbId':'t1'".Replace('\'', '"'), Printed);
            Assert.Contains("\"reconnection\":true", Printed);
            Clear();
            // After a drop there is exactly one new sign-up, again as a reconnection.
            Do("drop", "wait 2");
            Assert.Equal(1, Count("SIGNUP"));
            Assert.Contains("\"reconnection\":true", Printed);
        }

        [Fact]
        public void L3_ResumeSignsUpAgainAndTheRejoinDataRestoresTheTableAndItsTurn()
        {
            Table();
            // Pausing and resuming signs up again as a reconnection and resets the own seat to −1.
            Do(Uts(2), "pause", "resume");
            Assert.Equal(1, Count("SIGNUP"));
            Assert.Contains("\"reconnection\":true", Printed);
            Assert.Equal(-1, GS.Inst.userinfo.Player_Seat);
            // A sign-up reply naming table t1 makes the client ask to rejoin with RJT, using the
            // reply's gameType.
            Do(SignUp(table: "t1", gameType: "quick"));
            Assert.True(Sent("{'en':'RJT','data':{'_id':'u1','gameType':'quick'}}"));
            // A turn start that arrives before the rejoin data moves nothing: R1 stays at step 0.
            Do(Uts(2, "[20,-1,-1,-1]"));
            Assert.Equal(0, Token("R1").MovementStep);
            Clear();
            // The rejoin data places the tokens: R1 at 4 on Box4 and the opponent's Y1 at 3 on
            // Box29. It shows the last dice value 5, and with the turn on seat 0 and r_status RD,
            // the client sends the move of token 0 by 5.
            Do("server {'en':'RJT_GTI','data':{'_id':'t1','activePlayer':2,'gameType':'classic','maxSeat':2,'currentTurnIndex':0,'tableStatus':'RoundStarted','bootValue':10,'leave_players':[],'seatIndex':0,'userId':'u1','r_status':'RD','uldv':5,'tt':30,'isAuto':false,'partner_left':false,'Timer':20,'playerInfo':[{'seatIndex':0,'userId':'u1','TCount':0,'score':0,'diceValuePosition':[4,-1,-1,-1],'userInf':{'_id':'u1','userName':'Me','profilePic':'avatar1'}},{'seatIndex':2,'userId':'u2','TCount':1,'score':0,'diceValuePosition':[3,-1,-1,-1],'userInf':{'_id':'u2','userName':'Bot','profilePic':'avatar2'}}]}}", "wait 0.3");
            Assert.False(GS.Inst.isCanRejoin);
            Assert.True(On("Box4", "R1"));
            Assert.True(On("Box29", "Y1"));
            Assert.True(On("R_Home2", "R2"));
            Assert.Equal("Dice_5", Get<Image>("Dice0").sprite.name);
            Assert.Equal(10, LudoMatchController.Inst.timerstart);
            Assert.True(Obj("Arrow0").activeSelf);
            Assert.Equal(Vector3.zero, LudoLoading.Inst.transform.localScale);
            Assert.True(Sent("{'en':'MUT','data':{'wk':false,'diceValue':5,'token':0}}"));
        }

        [Fact]
        public void L3_TurnsThatComeInTheBackgroundAreStoredAndReplayedAfterTheRejoinData()
        {
            Table();
            // With auto play on and the app paused, a turn start for seat 0 arrives and is stored.
            // The active player stays 2 and R1 doesn't move.
            Do(Uts(2), "call LudoDice OnClickAutoBtn", "pause", Uts(0, "[7,-1,-1,-1]"));
            Assert.Equal(2, LudoMatchController.Inst.ActivePlayer);
            Assert.Equal(0, Token("R1").MovementStep);
            // After resume, the rejoin data marks seat 2 as left, and then the stored turn is
            // replayed: seat 0 becomes active, R1 reaches Box7 from position 7, and the roll step
            // begins with auto play still on.
            Do("resume", "server {'en':'RJT_GTI','data':{'_id':'t1','activePlayer':2,'gameType':'classic','maxSeat':2,'currentTurnIndex':2,'tableStatus':'RoundStarted','bootValue':10,'leave_players':[{'seatIndex':2,'score':0}],'seatIndex':0,'userId':'u1','r_status':'','uldv':0,'tt':30,'isAuto':true,'partner_left':false,'Timer':25,'playerInfo':[{'seatIndex':0,'userId':'u1','TCount':0,'score':0,'diceValuePosition':[-1,-1,-1,-1],'userInf':{'_id':'u1','userName':'Me','profilePic':'avatar1'}},{'seatIndex':2,'userId':'u2','TCount':0,'score':0,'diceValuePosition':[-1,-1,-1,-1],'userInf':{'_id':'u2','userName':'Bot','profilePic':'avatar2'}}]}}", "wait 0.2");
            Assert.True(Obj("Home2").transform.Find("UserLeftIcon").gameObject.activeSelf);
            Assert.Equal(0, LudoMatchController.Inst.ActivePlayer);
            Assert.True(On("Box7", "R1"));
            Assert.Equal(GamePlay.RollDice, LudoMatchController.Inst.gamePlaystep);
            Assert.True(LudoMatchController.Inst.AutoTurn);
            // Exactly one UADR request since Table cleared the output: the one the auto button
            // sent.
            Assert.Equal(1, Count("UADR"));
        }

        [Fact]
        public void L4_TableInfoSeatsThePanelsAroundYourOwnSeatAndPutFourTokensInEachHome()
        {
            Ludo();
            // Here the own user u1 sits at seat 2, with token_color red.
            Do(SignUp(), "server {'en':'GTI','data':{'_id':'t9','maxSeat':2,'gameType':'classic','bootValue':10,'playerInfo':[{'seatIndex':0,'userId':'u7','TCount':2,'score':9,'diceValuePosition':[-1,-1,-1,-1],'userInf':{'_id':'u7','userName':'Ann','profilePic':'avatar3'}},{'seatIndex':2,'userId':'u1','TCount':0,'score':0,'diceValuePosition':[-1,-1,-1,-1],'token_color':'red','userInf':{'_id':'u1','userName':'Me','profilePic':'avatar1'}}]}}");
            Assert.Equal(2, GS.Inst.userinfo.Player_Seat);
            Assert.Equal("t9", Text("TableId"));
            var panels = GameManager.Inst.player_list;
            // The panels run from the own seat round the table, 2, 3, 0, 1, so panel 0 is the own
            // seat. Each panel's home belongs to its seat.
            Assert.Equal(new[] { 2, 3, 0, 1 }, panels.Select(p => p.SeatIndex));
            Assert.All(panels, p => Assert.Equal(p.SeatIndex, p.PlayerHome.player));
            Assert.Equal(COLOR.yellow, panels[0].PlayerHome.color);
            Assert.Equal("RedBG", Get<Image>("PlayerPanel0").sprite.name);
            Assert.Equal("RedBG", Get<Image>("PlayerPanel2").sprite.name);
            Assert.Equal("GreenBG", Get<Image>("PlayerPanel3").sprite.name);
            Assert.Equal("Me", Text("UserName0"));
            Assert.Equal("Ann", Text("UserName2"));
            Assert.Equal("9", Text("Score2"));
            Assert.Equal(Color.red, Obj("TurnCounter2").transform.GetChild(1).GetComponent<Image>().color);
            Assert.Equal("avatar3", Get<IMGLoader>("Profile2").icon.sprite.name);
            // The panels of the two occupied seats, 2 and 0, show, and the other two are hidden.
            Assert.Equal(new[] { Vector3.one, Vector3.zero, Vector3.one, Vector3.zero }, panels.Select(p => p.transform.localScale));
            // Two players give eight tokens, each in its home slot.
            Assert.Equal(8, GameManager.Inst.ALLKUKARIS.Count);
            foreach (var t in new[] { "Y1", "Y2", "Y3", "Y4", "R1", "R4" }) Assert.True(On(t.Substring(0, 1) + "_Home" + t.Substring(1), t));
        }

        [Fact]
        public void L5_AJoiningPlayerFillsItsSeatButYourOwnJoinIsNotSeatedTwice()
        {
            Ludo();
            // The joining opponent fills seat 2 with its name, its id and its tokens at home.
            Do(SignUp(), Gti, Jt);
            Assert.Equal("Bot", Text("UserName2"));
            Assert.Equal("u2", GameManager.Inst.player_list[2].PlayerID);
            Assert.True(On("Y_Home3", "Y3"));
            // A join message for the own user adds no second seat: there are still two active
            // players and eight tokens.
            Do("server {'en':'JT','data':{'_id':'u1','userName':'Me','profilePic':'avatar1','seatIndex':0,'TCount':0}}");
            Assert.Equal(2, GameManager.Inst.ActivePlayerList.Count);
            Assert.Equal(8, GameManager.Inst.ALLKUKARIS.Count);
        }

        [Fact]
        public void L6_TheCountdownRunsToTheBootCollectionThenUnlocksTheTable()
        {
            Ludo();
            // A six-second countdown. After one second the waiting panel is gone and five seconds
            // are shown.
            Do(SignUp(), Gti, Jt, "server {'en':'RTS','data':{'rts':1,'totalTime':6,'cbDelay':2}}", "wait 1");
            Assert.False(Obj("WaitingPanel").activeSelf);
            Assert.Equal("yourTurn&GameStart", Get<Animator>("TimerCountScreen").state);
            Assert.Equal("NEW GAME STARTS IN 5 Seconds", Text("CountdownText"));
            // Boot collection makes one coin per player, two here. They are gone a second later,
            // while the countdown panel shows.
            Do("server {'en':'CB','data':{}}");
            Assert.Equal(2, Runtime.Objects.Count(g => g.name == "coinPrefab(Clone)"));
            Do("wait 1");
            Assert.True(Obj("CountdownPanel").activeSelf);
            Assert.Equal(0, Runtime.Objects.Count(g => g.name == "coinPrefab(Clone)"));
            // Two seconds in, the text reads three seconds, the countdown panel has closed, the
            // table is unlocked and the menu button is locked. Two more seconds leave the text at
            // three.
            Do("wait 1");
            Assert.Equal("NEW GAME STARTS IN 3 Seconds", Text("CountdownText"));
            Assert.False(Obj("CountdownPanel").activeSelf);
            Assert.False(GameManager.Inst.Istablelock);
            Assert.False(Get<Button>("MenuBtn").interactable);
            Do("wait 2");
            Assert.Equal("NEW GAME STARTS IN 3 Seconds", Text("CountdownText"));
        }

        [Fact]
        public void L6_ThePointGameShowsItsScorePathAndGlobalTimerWhichTicksUnderFifteenSeconds()
        {
            Ludo("pointgame");
            // The point game shows its global timer and score path from the start of the
            // countdown.
            Do(SignUp("pointGame"), Gti, Jt, "server {'en':'RTS','data':{'rts':1,'totalTime':5,'cbDelay':2}}");
            Assert.True(Obj("GlobalTimer").activeSelf);
            Assert.True(Obj("ScorePathPanel").activeSelf);
            // 16 s show as 00:16 with no ticking. Two seconds later it shows 00:14, and being
            // under fifteen, the tick sound plays.
            Do("server {'en':'MAIN_GAME_TIMER_START','data':{'timer':{'waitingTimer':16}}}", "wait 0.05");
            Assert.Equal("00:16", Text("Time"));
            Assert.False(SoundManager.Inst.tikTikSound.isPlaying);
            Do("wait 2");
            Assert.Equal("00:14", Text("Time"));
            Assert.True(SoundManager.Inst.tikTikSound.isPlaying);
            // Under a culture that writes decimals with a comma, 17.5 still shows as 00:17. The
            // finally block puts the culture back so that later tests run under the old one.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { Do("server {'en':'MAIN_GAME_TIMER_START','data':{'timer':{'waitingTimer':17.5}}}", "wait 0.05"); }
            finally { CultureInfo.CurrentCulture = culture; }
            Assert.Equal("00:17", Text("Time"));
        }

        [Fact]
        public void L7_TurnStartPlacesTheTokensAndStartsTheActiveDiceWithYourArrowAndSound()
        {
            Table();
            // The sound setting is on, so the turn sound can play.
            PlayerPrefs.SetInt("SOUND", 1);
            // R1 at 5 stands on Box5, and the opponent's Y1 at 0 on Box26.
            Do(Uts(0, "[5,-1,-1,-1]", "[0,-1,-1,-1]"), "wait 0.5");
            Assert.True(On("Box5", "R1"));
            Assert.True(On("Box26", "Y1"));
            Assert.Equal(Vector3.one, Obj("Dice0").transform.localScale);
            Assert.Equal(Vector3.zero, Obj("Dice2").transform.localScale);
            Assert.Equal("Dice_reload", Get<Image>("Dice0").sprite.name);
            // tt is 30, so half a second into the turn the fill is 1 − 0.5 / 30 ≈ 0.983, inside
            // 0.95 to 0.99.
            Assert.InRange(Get<LudoDice>("Dice0").timer.fillAmount, 0.95f, 0.99f);
            Assert.True(Obj("Arrow0").activeSelf);
            Assert.True(Get<AudioSource>("PlayerPanel0").isPlaying);
            Assert.Equal("ProfileTurn", Get<Animator>("PlayerPanel0").state);
            Assert.True(Get<Animator>("Home0").enabled);
            // The auto button is locked during the own turn and free during the opponent's.
            Assert.False(Get<Button>("AutoBtn").interactable);
            Assert.Equal(Color.red, Obj("TurnCounter0").transform.GetChild(0).GetComponent<Image>().color);
            // A turn start with every position at −1 sends R1 back to step 0.
            Do(Uts(2), "wait 1.1");
            Assert.False(Obj("Arrow0").activeSelf);
            Assert.Equal(Vector3.one, Obj("Dice2").transform.localScale);
            Assert.True(Get<Button>("AutoBtn").interactable);
            Assert.Equal(0, Token("R1").MovementStep);
            // With auto play on, the roll for the own turn is sent between 0.9 s and 1.1 s after
            // the turn start.
            Do("call LudoDice OnClickAutoBtn", Uts(0), "wait 0.9");
            Assert.Equal(0, Count("RC"));
            Do("wait 0.2");
            Assert.True(Sent("{'en':'RC','data':{'seatIndex':0,'tbId':'t1'}}"));
        }

        [Fact]
        public void L8_YourRollSendsRcAndItsReplyMovesTheOnlyMovableTokenRingsSeveralOrWaits()
        {
            Table();
            // Rolling before the own turn, or on the opponent's dice, sends nothing. Two rolls on
            // the own dice send one RC.
            Do("call LudoDice#Dice0 RollDice", Uts(0), "call LudoDice#Dice2 RollDice");
            Assert.Equal(0, Count("RC"));
            Do("call LudoDice#Dice0 RollDice", "call LudoDice#Dice0 RollDice");
            Assert.Equal(1, Count("RC"));
            // A six with all tokens at home rings all four and sends no move, leaving the choice
            // to the user.
            Do(Rc(0, 6), "wait 0.3");
            Assert.Equal("Dice_6", Get<Image>("Dice0").sprite.name);
            Assert.All(new[] { "R1", "R2", "R3", "R4" }, t => Assert.True(Token(t).Ring.gameObject.activeSelf));
            Assert.Equal(0, Count("MUT"));
            // With R1 out at 4 and a 3, R1 is the only token that can move, so its move is sent
            // without a tap.
            Do(Uts(0, "[4,-1,-1,-1]"), "call LudoDice RollDice", Rc(0, 3), "wait 0.3");
            Assert.True(Sent("{'en':'MUT','data':{'wk':false,'diceValue':3,'token':0}}"));
            Clear();
            // All tokens home and a 4: nothing can move and no move is sent. The preloader, hidden
            // at 1.5 s, shows by 2.3 s, until the next turn start hides it.
            Do(Uts(0), "call LudoDice RollDice", Rc(0, 4), "wait 1.5");
            Assert.Equal(0, Count("MUT"));
            Assert.Equal(Vector3.zero, Get<LudoDice>("Dice0").Preloader.transform.localScale);
            Do("wait 0.8");
            Assert.Equal(Vector3.one, Get<LudoDice>("Dice0").Preloader.transform.localScale);
            Do(Uts(2));
            Assert.Equal(Vector3.zero, Get<LudoDice>("Dice0").Preloader.transform.localScale);
        }

        [Fact]
        public void L9_ATappedTokenSendsItsMoveWithTheCaptureAndTheCapturedTokenGoesBackToItsHomeSlot()
        {
            Table();
            // R1 at 4 and R2 at 19 with a 3. The opponent's Y1 at 33 stands on Box7, where R1
            // would land.
            Do(Uts(0, "[4,19,-1,-1]", "[33,-1,-1,-1]"), "call LudoDice RollDice", Rc(0, 3), "wait 0.3");
            Assert.True(Token("R2").Ring.gameObject.activeSelf);
            Assert.False(Token("R3").Ring.gameObject.activeSelf);
            // A home token without a ring ignores the tap.
            Do("call LudoPlayer#R3 ClickOnPlayer on");
            Assert.Equal(0, Count("MUT"));
            // Tapping R1 sends its move with wk true and the captured seat and token. The later
            // tap on R2 sends nothing more.
            Do("call LudoPlayer#R1 ClickOnPlayer on", "call LudoPlayer#R2 ClickOnPlayer on");
            Assert.True(Sent("{'en':'MUT','data':{'wk':true,'diceValue':3,'token':0,'KillAlldata':[{'osi':2,'okukari':0}]}}"));
            Assert.Equal(1, Count("MUT"));
            // The capture and move echoes put R1 on Box7, and Y1 back in its first home slot at
            // step 0, off Box7's list.
            Do("server {'en':'KUT','data':{'seatIndex':2,'token':0}}", Mut(0, 3, 0), "wait 0.3");
            Assert.Equal(Vector3.zero, Get<LudoDice>("Dice0").Preloader.transform.localScale);
            Do("wait 3.5");
            Assert.True(On("Box7", "R1"));
            Assert.Equal(0, Token("Y1").MovementStep);
            Assert.True(On("Y_Home1", "Y1"));
            Assert.DoesNotContain(Token("Y1"), Get<LudoBoxProperty>("Box7").PlayerAdd);
        }

        [Theory]
        [InlineData("ludo", false)]
        [InlineData("pointgame", true)]
        public void L9_ATokenReachingTheDestinationPlaysItsParticleAndInThePointGamePlus56(string game, bool plus56)
        {
            Table(game);
            // R1 at 52 moves 4 to 57, the destination, where a red particle plays. Only the point
            // game shows the plus 56 popup.
            Do(Uts(0, "[52,-1,-1,-1]"), "call LudoDice RollDice", Rc(0, 4), "wait 0.3", Mut(0, 4, 0), "wait 1.5");
            Assert.Equal(57, Token("R1").MovementStep);
            Assert.True(On("R_Destination", "R1") || Get<LudoBoxProperty>("R_Destination").PlayerAdd.Contains(Token("R1")));
            var particle = Runtime.Objects.Single(g => g.name == "destinationParticle(Clone)").GetComponent<ParticleSystem>();
            Assert.Equal(GameManager.Inst.Red, particle.main.startColor.color);
            Assert.Equal(plus56 ? Vector3.one : Vector3.zero, Obj("Plus56Popup").transform.localScale);
        }

        [Fact]
        public void L10_TheAutoButtonTogglesAutoPlayAndTellsTheServer()
        {
            Table();
            // Turning auto play on sends UADR true and switches the button sprite.
            Do(Uts(0), "call LudoDice OnClickAutoBtn");
            Assert.True(Sent("{'en':'UADR','data':{'isAuto':true}}"));
            Assert.Equal("AutoOn", Get<Image>("AutoBtn").sprite.name);
            Assert.True(LudoMatchController.Inst.AutoTurn);
            Clear();
            // While auto play is on, a manual roll sends no RC.
            Do("call LudoDice RollDice");
            Assert.Equal(0, Count("RC"));
            Do("call LudoDice OnClickAutoBtn");
            Assert.True(Sent("{'en':'UADR','data':{'isAuto':false}}"));
            Assert.Equal("AutoOff", Get<Image>("AutoBtn").sprite.name);
            Assert.False(LudoMatchController.Inst.AutoTurn);
        }

        [Fact]
        public void L11_APlayerWhoLeavesOrIsRemovedLosesSeatAndTokens()
        {
            Ludo();
            // Four seats this time: two more players at seats 1 and 3, and a nine-second
            // countdown.
            Do(SignUp(), Gti.Replace("'maxSeat':2", "'maxSeat':4"), Jt,
                "server {'en':'JT','data':{'_id':'u3','userName':'Cat','profilePic':'avatar3','seatIndex':1,'TCount':0}}",
                "server {'en':'JT','data':{'_id':'u4','userName':'Dan','profilePic':'avatar4','seatIndex':3,'TCount':0}}",
                "server {'en':'RTS','data':{'rts':1,'totalTime':9,'cbDelay':2}}", "wait 1");
            // Seat 1 is removed during the countdown with isLeft false. The waiting panel returns,
            // the seat shows Waiting... with a placeholder picture, and its token G1 is destroyed.
            Do("server {'en':'LT','data':{'seatIndex':1,'userId':'u3','isLeft':false}}", "wait 2");
            Assert.Equal("NEW GAME STARTS IN 8 Seconds", Text("CountdownText"));
            Assert.True(Obj("WaitingPanel").activeSelf);
            Assert.Equal("Waiting...", Text("UserName1"));
            Assert.Equal("plcholder_", Get<IMGLoader>("Profile1").icon.sprite.name);
            Assert.DoesNotContain(Runtime.Objects, g => g.name == "G1");
            // Seat 2, which left with isLeft true, keeps its place but shows the left icon and
            // hides its profile.
            Do("server {'en':'LT','data':{'seatIndex':2,'userId':'u2','isLeft':true}}");
            Assert.True(Obj("Home2").transform.Find("UserLeftIcon").gameObject.activeSelf);
            Assert.Equal(Vector3.zero, Get<LudoHomeController>("Home2").PlayerProfile.transform.localScale);
            // After the result, RU for seat 3 shows a loser bubble and empties seat 3, leaving
            // only seat 0 active with its four tokens.
            Do("server {'en':'WD','data':{'playerInfo':[{'w':1,'chips':20,'userName':'Me','profilePic':'avatar1','seatIndex':0,'score':'0','status':'firstwinner','_id':'u1'},{'w':0,'chips':10,'userName':'Dan','profilePic':'avatar4','seatIndex':3,'score':'0','status':'loser','_id':'u4'}],'rematch':true,'gameEndReason':''}}");
            Do("server {'en':'RU','data':{'seatIndex':3}}");
            Assert.True(Obj("Player2LoserBubble").activeSelf);
            Assert.Equal("Waiting...", Text("UserName3"));
            Assert.False(Obj("Home3").transform.Find("UserLeftIcon").gameObject.activeSelf);
            Assert.Equal(new[] { 0 }, GameManager.Inst.ActivePlayerList.Select(p => p.SeatIndex));
            Assert.Equal(4, GameManager.Inst.ALLKUKARIS.Count);
        }

        [Fact]
        public void L12_AResultWithoutRematchLeavesTheRoomAtOnceAndHidesPlayAgain()
        {
            Table();
            // Without a rematch, the client leaves at once with LEAVE_ROOM and LT and shows the
            // winner screen with the chips won and lost.
            Do("server {'en':'WD','data':{'playerInfo':[{'w':1,'chips':20,'userName':'Me','profilePic':'avatar1','seatIndex':0,'score':'0','status':'firstwinner','_id':'u1'},{'w':0,'chips':10,'userName':'Bot','profilePic':'avatar2','seatIndex':2,'score':'0','status':'loser','_id':'u2'}],'rematch':false,'gameEndReason':''}}");
            Assert.True(Sent("{'en':'LEAVE_ROOM','data':{'tbId':'t1'}}"));
            Assert.True(Sent("{'en':'LT','data':{'t_id':'t1','seatIndex':0,'userId':'u1'}}"));
            Assert.Equal(Vector3.one, Obj("WinnerScreen").transform.localScale);
            Assert.Equal("+ 20", Text("player1Coin"));
            Assert.Equal("Bot", Text("Player2NameLoser"));
            Assert.Equal("- 10", Text("player2Coinloser"));
            Assert.Equal(Vector3.one, Obj("PLAY_AGAIN").transform.localScale);
            // Play again is hidden after three seconds.
            Do("wait 3.1");
            Assert.Equal(Vector3.zero, Obj("PLAY_AGAIN").transform.localScale);
            // A later result with three players fills the loser rows in the order listed.
            Do("server {'en':'WD','data':{'playerInfo':[{'w':1,'chips':20,'userName':'Me','profilePic':'avatar1','seatIndex':0,'score':'0','status':'firstwinner','_id':'u1'},{'w':0,'chips':10,'userName':'Ann','profilePic':'avatar2','seatIndex':1,'score':'0','status':'loser','_id':'u2'},{'w':0,'chips':10,'userName':'Ben','profilePic':'avatar3','seatIndex':2,'score':'0','status':'loser','_id':'u3'}],'rematch':true,'gameEndReason':''}}");
            Assert.Equal(("Ann", "Ben"), (Text("Player2NameLoser"), Text("player3Name")));
        }

        [Fact]
        public void L12_RematchRequestsShowTheirBubblePlayAgainWaitsForTheNextTableAndExitLeaves()
        {
            Table();
            // The opponent won and asks for a rematch. No leave is sent, and its message shows in
            // the first bubble.
            Do("server {'en':'WD','data':{'playerInfo':[{'w':1,'chips':20,'userName':'Bot','profilePic':'avatar2','seatIndex':2,'score':'0','status':'firstwinner','_id':'u2'},{'w':0,'chips':10,'userName':'Me','profilePic':'avatar1','seatIndex':0,'score':'0','status':'loser','_id':'u1'}],'rematch':true,'gameEndReason':''}}",
                "server {'en':'RematchRequested','data':{'seatIndex':2,'msg':'Bot wants a rematch'}}");
            Assert.Equal(0, Count("LEAVE_ROOM"));
            Assert.True(Obj("Player1Bubble").activeSelf);
            Assert.Equal("Bot wants a rematch", Text("Player1BubbleMsg"));
            // Play again sends REMATCH with the table, seat and user, then locks itself.
            Do("call WinnerScreen PlayAgain");
            Assert.True(Sent("{'en':'REMATCH','data':{'t_id':'t1','seatIndex':0,'uid':'u1'}}"));
            Assert.False(Get<Button>("PLAY_AGAIN").interactable);
            // An accepted rematch returns to waiting, turns auto play off on the server, empties
            // the seats and destroys the tokens within 0.1 s.
            Do("server {'en':'REMATCH','data':{'rematch':true}}");
            Assert.True(Obj("WaitingPanel").activeSelf);
            Assert.True(Sent("{'en':'UADR','data':{'isAuto':false}}"));
            Assert.False(Obj("Player1Bubble").activeSelf);
            Assert.Empty(GameManager.Inst.ActivePlayerList);
            Do("wait 0.1");
            Assert.DoesNotContain(Runtime.Objects, g => g.name == "R1");
            Clear();
            // A refused rematch and the exit button both leave: two LEAVE_ROOM and two LT requests
            // in all, with the loader showing the exit message.
            Do("server {'en':'REMATCH','data':{'rematch':false}}", "call WinnerScreen onClickExitButton WinnerScreen");
            Assert.Equal(2, Count("LEAVE_ROOM"));
            Assert.Equal(2, Count("LT"));
            Assert.Equal(Vector3.one, LudoLoading.Inst.transform.localScale);
            Assert.Contains("Exit => 123", Printed);
        }

        [Fact]
        public void L13_QuickChatLabelsComeFromTheServerAndAChatShowsOnItsSendersSeat()
        {
            Table();
            // The chat labels are asked for with TCD, carrying an empty placeholder pair.
            Do("call ChatManager GetChatData");
            Assert.True(Sent("{'en':'TCD','data':{'':''}}"));
            // Opening the chat lists the server's labels, with the second label on ChatMsg1.
            Do("server {'en':'TCD','data':['Hello','Good luck']}", "call UIManager ManageMenuPopup Chat", "wait 0.2");
            Assert.Equal("Good luck", Obj("ChatMsg1").transform.GetChild(0).GetComponent<Text>().text);
            // Tapping the label sends COT with its text. The echo from seat 2 shows a bubble on
            // seat 2, closes the chat and frees the menu button; the bubble goes after three
            // seconds.
            Do("call ChatmsgText#ChatMsg1 OnClickBtn");
            Assert.True(Sent("{'en':'COT','data':{'text':'Good luck'}}"));
            Do("server {'en':'COT','data':{'text':'Good luck','seatIndex':2}}", "wait 0.3");
            Assert.True(Obj("ChatBubble2").activeSelf);
            Assert.Equal("Good luck", Text("ChatText2"));
            Assert.Equal(Vector3.zero, Obj("ChatMask").transform.localScale);
            Assert.Equal(Vector3.zero, Obj("ChatPanel").transform.localScale);
            Assert.True(Get<Button>("MenuBtn").interactable);
            Do("wait 3");
            Assert.False(Obj("ChatBubble2").activeSelf);
        }

        [Fact]
        public void L14_MusicAndSoundButtonsSendTheSettingAndItsReplyIsSavedAndHeard()
        {
            Table();
            // Both buttons send SETTING and flip their sprites at once, but the music only plays
            // once the reply arrives.
            Do("call UIManager MusicManage", "call UIManager SoundManage");
            Assert.True(Sent("{'en':'SETTING','data':{'mu':1}}"));
            Assert.True(Sent("{'en':'SETTING','data':{'su':1}}"));
            Assert.Equal("MusicOn", Get<Image>("MusicBtn").sprite.name);
            Assert.Equal("MusicOn", Get<Image>("SoundBtn").sprite.name);
            Assert.False(Get<AudioSource>("Music").enabled);
            // A reply value sent as a string is saved just like a number.
            Do("server {'en':'SETTING','data':{'mu':'1'}}", "server {'en':'SETTING','data':{'su':1}}");
            Assert.Equal(1, PlayerPrefs.GetInt("MUSIC"));
            Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
            Assert.True(Get<AudioSource>("Music").enabled);
            // With sound saved on, a dice result plays DiceRoll.
            Do(Uts(0), "call LudoDice RollDice", Rc(0, 2), "wait 0.1");
            Assert.Equal("DiceRoll", Get<AudioSource>("SoundManager").lastPlayed.name);
            // Music is now on, so the button sends 0.
            Do("call UIManager MusicManage");
            Assert.True(Sent("{'en':'SETTING','data':{'mu':0}}"));
        }

        [Fact]
        public void L15_PointGameScoresFollowTheServerAndTheScorePathToggles()
        {
            Table("pointgame");
            // SCORE_UPDATE sets each seat's score text by seatIndex.
            Do("server {'en':'SCORE_UPDATE','data':[{'seatIndex':0,'score':12},{'seatIndex':2,'score':5}]}");
            Assert.Equal("12", Text("Score0"));
            Assert.Equal("5", Text("Score2"));
            Assert.True(Obj("ScoreButton").activeSelf);
            // OnClickOnOff toggles the score path panel, with its help, on and off.
            Do("call SetScoreValueOnPath OnClickOnOff");
            Assert.True(Obj("ScorePathPanel").activeSelf && Obj("ScorePathHelp").activeSelf);
            Do("call SetScoreValueOnPath OnClickOnOff");
            Assert.False(Obj("ScorePathPanel").activeSelf);
            // A turn start carries scores too: seat 2's score of 7 replaces 5.
            Do(Uts(2, Home, "[3,-1,-1,-1]").Replace("'TCount':2,'score':0", "'TCount':2,'score':7"));
            Assert.Equal("7", Text("Score2"));
        }

        [Fact]
        public void L16_TheBackKeyOpensAndClosesTheConfirmPopupOrClosesAnOpenPopupAndExitLeaves()
        {
            Table();
            // During the opponent's turn, the back key opens the confirm popup, and a second press
            // closes it.
            Do(Uts(2), "key Escape", "wait 0.6");
            Assert.True(Get<Image>("ConfirmPopup").enabled);
            Assert.Equal(Vector3.one, Obj("ConfirmPanel").transform.localScale);
            Do("key Escape", "wait 0.2");
            Assert.Equal(Vector3.zero, Obj("ConfirmPanel").transform.localScale);
            // With the settings popup open, the back key closes that popup instead of opening the
            // confirm popup.
            Do("call UIManager ManageAllPopup SettingPopup", "wait 0.6");
            Assert.Equal(Vector3.one, Obj("SettingPopupPanel").transform.localScale);
            Do("key Escape");
            Assert.Equal(Vector3.zero, Obj("SettingPopupPanel").transform.localScale);
            Assert.Equal("Close", Get<Animator>("SettingPopup").state);
            Assert.False(Get<Image>("ConfirmPopup").enabled);
            // With the menu open, the chat button is locked and the back key opens no confirm
            // popup. The menu button closes the menu again.
            Do("call UIManager ManageMenuPopup Menu", "wait 0.2");
            Assert.Equal(Vector3.one, Obj("MenuPanel").transform.localScale);
            Assert.False(Get<Button>("ChatBtn").interactable);
            Do("key Escape");
            Assert.False(Get<Image>("ConfirmPopup").enabled);
            Do("call UIManager ManageMenuPopup Menu", "wait 0.2");
            Assert.Equal(Vector3.zero, Obj("MenuPanel").transform.localScale);
            Assert.True(Get<Button>("ChatBtn").interactable);
            // A server POPUP shows its text on the back-to-lobby popup. Going to the dashboard
            // sends LT and prints the exit message.
            Do("server {'en':'POPUP','data':{'msg':'Table closed'}}");
            Assert.True(Obj("BackToLobbyPopup").activeSelf);
            Assert.Equal("Table closed", Text("BackToLobbyText"));
            Assert.False(Obj("WinnerScreen").activeSelf);
            Do("call UIManager RedirectTodashboard ConfirmPopup");
            Assert.True(Sent("{'en':'LT','data':{'t_id':'t1','seatIndex':0,'userId':'u1'}}"));
            Assert.Contains("Exit => 123", Printed);
        }

        [Fact]
        public void L17_TheFriendCodePanelShowsUntilTheStartAndTheClockAndLoaderRun()
        {
            // A copy of ludo.json with friend play on and code AB12. The replacements expect the
            // file's exact spacing after each colon and change nothing otherwise.
            string file = Path.Combine(Path.GetTempPath(), "ludo-friend.json");
            File.WriteAllText(file, File.ReadAllText("player/data/ludo.json").Replace("\"play_with_friend\": \"No\"", "\"play_with_friend\": \"Yes\"").Replace("\"game_play_code\": \"\"", "\"game_play_code\": \"AB12\""));
            Launch(file);
            Assert.True(Obj("GamePlayCodePanel").activeSelf);
            Assert.Equal("AB12", Text("GamePlayCode"));
            // The clock text starts with today's date as dd-MM-yyyy.
            Assert.Equal(DateTime.Now.ToString("dd-MM-yyyy"), Text("Clock").Substring(0, 10));
            // The loader image turns within 0.1 s, and the logo is not at full scale.
            var spin = Obj("LoaderImage").transform.localRotation;
            Do("wait 0.1");
            Assert.NotEqual(spin, Obj("LoaderImage").transform.localRotation);
            Assert.NotEqual(Vector3.one, Obj("pribeVoLogo").transform.localScale);
            // When the countdown starts, the code panel and the loader are hidden.
            Do(SignUp(), Gti, Jt, "server {'en':'RTS','data':{'rts':1,'totalTime':5,'cbDelay':2}}");
            Assert.False(Obj("GamePlayCodePanel").activeSelf);
            Assert.Equal(Vector3.zero, LudoLoading.Inst.transform.localScale);
        }

        [Fact]
        public void L18_TheDeveloperPanelFillsThePlayerDataAndConnectsToTheUrlChosen()
        {
            Ludo();
            Clear();
            // The developer panel's fields and the second game type replace the player data. The
            // request carries winning amount 15 and pointGame, and the balance shows 15.
            Do("type user_id 202", "type user_Name Ravi", "type no_Of_Spot 2", "type entry_fee 300", "type con_id 7",
                "call Dropdown#gameTypeNameDropdown set_value 1", "call PlayerData OnClickDataSend", "wait 0.1");
            Assert.Contains("\"con_id\":\"7\",\"winning_amount\":\"15\",\"user_avatar\":\"avatar1\",\"no_of_spot\":\"2\"", Printed);
            Assert.Contains("\"user_id\":\"202\",\"user_name\":\"Ravi\",\"user_team_name\":\"XXX\",\"entry_fee\":\"9\",\"play_with_friend\":\"Yes\",\"game_play_code\":\"\",\"game_type_name\":\"pointGame\",\"is_creator\":\"Yes\",\"contest_timer\":\"300\"", Printed);
            // The sign-up data keeps the socket URL chosen.
            Assert.Equal("http://127.0.0.1:3000", CallbackTarget.Instance.signUpData.socketURL);
            Assert.False(Obj("DevLoginPanel").activeSelf);
            Assert.Equal("15", Text("BalanceValue"));
        }

        [Fact]
        public void L19_TheSignalIndicatorFollowsTheHeartbeatRoundTrip()
        {
            Table();
            // After the first heartbeat round trip, the signal reads strong with a latency under
            // 100.
            Do("wait 3.1");
            Assert.Equal("strong", Text("signalTxt"));
            Assert.Equal("strong", Get<Image>("Signal").sprite.name);
            Assert.InRange(long.Parse(Text("Latancy")), 0, 99);
            // A heartbeat reply with id 7 turns the signal weak.
            Do("server {'en':'hb','data':{'id':7}}");
            Assert.Equal("weak", Text("signalTxt"));
        }

        [Fact]
        public void L20_TheSend2EventButtonSendsItsMoveAndTheLobbyListShowsJoinedPlayers()
        {
            Table();
            // Sends a MUT with dice value 0 and token 0.
            Do("call Send2Event OnClickSendMukEvent");
            Assert.True(Sent("{'en':'MUT','data':{'wk':false,'diceValue':0,'token':0}}"));
            // Each generated row shows its running number, the name and 1000. The second row sits
            // one unit below the first, at y −1.
            Do("call WaitForPlayer GeneratePlayer Bob", "call WaitForPlayer GeneratePlayer Ann");
            var rows = Obj("JoinedPlayers").GetComponentsInChildren<JoinPlayer>();
            Assert.Equal(new[] { "1 Bob 1000", "2 Ann 1000" }, rows.Select(r => r.userID.text + " " + r.userName.text + " " + r.userWinAmmount.text));
            Assert.Equal(new Vector3(0, -1, 0), rows[1].transform.localPosition);
        }

        [Fact]
        public void Rules_ASixLeavesHomeAndNoTokenMovesPastTheDestination()
        {
            Table();
            // R1 at 52 with a 5 would pass 57, the destination that L9 reaches with a 4. The home
            // tokens need a six, so nothing can move.
            Do(Uts(0, "[52,-1,-1,-1]"), "call LudoDice RollDice", Rc(0, 5), "wait 0.3");
            Assert.All(new[] { "R1", "R2", "R3", "R4" }, t => Assert.False(Token(t).movement_able));
            // With a 6, R1 would reach 58, so it stays still, while the three home tokens may
            // leave. They ring, and since several can move, no move is sent.
            Do(Uts(0, "[52,-1,-1,-1]"), "call LudoDice RollDice", Rc(0, 6), "wait 0.3");
            Assert.False(Token("R1").movement_able);
            Assert.False(Token("R1").Ring.gameObject.activeSelf);
            Assert.All(new[] { "R2", "R3", "R4" }, t => Assert.True(Token(t).Ring.gameObject.activeSelf));
            Assert.Equal(0, Count("MUT"));
        }

        [Fact]
        public void Rules_MovableTokensSharingOneSquareMoveByThemselves()
        {
            Table();
            // R1 and R2 both stand on 9 with a 2. Since the tokens that can move share one square,
            // token 0's move is sent without a tap and R2 gets no ring.
            Do(Uts(0, "[9,9,-1,-1]"), "call LudoDice RollDice", Rc(0, 2), "wait 0.3");
            Assert.True(Sent("{'en':'MUT','data':{'wk':false,'diceValue':2,'token':0}}"));
            Assert.False(Token("R2").Ring.gameObject.activeSelf);
        }

        [Theory]
        [InlineData("[33,-1,-1,-1]", 3, true)]   // Box7: a plain square
        [InlineData("[34,-1,-1,-1]", 4, false)]  // Box8: a star is safe
        [InlineData("[-1,-1,-1,-1]", 3, false)]  // nobody there
        public void Rules_CanKillFindsAnOpponentOnTheLandingSquareUnlessItIsSafe(string bot, int dice, bool kill)
        {
            Table();
            // R1 at 4, with the opponent's Y1 where the case puts it.
            Do(Uts(0, "[4,-1,-1,-1]", bot));
            // Sets the dice directly, without a roll. R1 lands on 4 plus the dice: 7 is Box7,
            // where Y1 stands at 33, and 8 is Box8, where the star keeps Y1 at 34 safe.
            LudoMatchController.Inst.dicenumber = dice;
            Assert.Equal(kill, GameManager.Inst.CanKill(Token("R1")));
            // KillDataAll holds the captured seat and token, or JSON null when nothing is
            // captured.
            Assert.Equal(kill ? "[{\"osi\":2,\"okukari\":0}]" : "null", GameManager.Inst.KillDataAll.ToString());
            // R2, at home, can't capture.
            Assert.False(GameManager.Inst.CanKill(Token("R2")));
        }
    }
}
