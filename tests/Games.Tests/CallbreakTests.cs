/*
 * Drives the Callbreak game end to end through the player's command channel. Each test starts the
 * game, feeds it server events as one-line JSON commands, advances time with "wait", and then
 * checks scene objects, the hand and the client requests written to Printed. The helpers build
 * those events (sign-up, table info, joins, deals, turns, thrown cards), so most tests start from
 * the same four-seat table with my seat at 1, or a two-seat one. Reflection reads private
 * controller fields such as the hand list, card suit and rank, the board's led suit and the game
 * state. Events must come in the order the game needs: sign-up first, then table info, then joins,
 * then a deal before any turn that enables cards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CallBreak.CardHouse;
using CallBreak.GamePlay;
using CallBreak.Playing;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>Callbreak from the start: my seat is 1 of 4 (Ravi at 0, seats 2 and 3 empty), or 0 of 2.</summary>
    public class CallbreakTests : PlayerTest
    {
        /// <summary>
        /// A whole command line rather than one built by Server: userData sits at the top level,
        /// not under a data key. Its winning_amount 30 and entry_fee 15 are what C11 expects on
        /// screen, and totalRound 5 gives the "/5" in the round texts.
        /// </summary>
        const string SignUp = """server {"en":"SIGNUP","userData":{"userId":101,"userName":"Asha","maxSeat":4,"winning_amount":30,"entry_fee":15,"totalRound":5,"profileURL":"avatar15","_id":"u101"}}""";
        /// <summary>
        /// Seats 0 and 1 are taken, with my id u101 in seat 1. Seats 2 and 3 have a null id and no
        /// name, and these are the seats that JOIN_TABLE fills.
        /// </summary>
        const string Table4 = """{"_id":"t1","tableId":"T-77","tableState":"WAITING","tableCurrentTimer":0,"totalPlayers":2,"maxSeat":4,"currentRound":0,"turnCardSequence":"N","seats":[{"_id":"u205","userId":205,"seatIndex":0,"userName":"Ravi","profileURL":"avatar3"},{"_id":"u101","userId":101,"seatIndex":1,"userName":"Asha","profileURL":"avatar15"},{"_id":null,"seatIndex":2},{"_id":null,"seatIndex":3}]}""";
        /// <summary>
        /// Two seats with me at 0, so C8 gets a layout in which the only other seat sits straight
        /// across.
        /// </summary>
        const string Table2 = """{"_id":"t2","tableId":"T-2","tableState":"WAITING","tableCurrentTimer":0,"totalPlayers":2,"maxSeat":2,"currentRound":0,"turnCardSequence":"N","seats":[{"_id":"u101","userId":101,"seatIndex":0,"userName":"Asha","profileURL":"avatar15"},{"_id":"u9","userId":9,"seatIndex":1,"userName":"Bot","profileURL":"avatar1"}]}""";
        /// <summary>
        /// One score-history entry with a fractional total for seat 0 and a negative one for seat
        /// 1. C18_Rules derives a second round from it by text replacement, so the exact substrings
        /// it replaces must stay as written.
        /// </summary>
        const string Round1 = """{"title":"Round 1","timer":5,"finalRoundWinner":false,"roundScore":[{"userName":"Ravi","seatIndex":0,"totalPoint":3.1,"roundPoint":3.1},{"userName":"Asha","seatIndex":1,"totalPoint":-4,"roundPoint":-4},{"userName":"Meena","seatIndex":2,"totalPoint":2,"roundPoint":2},{"userName":"Kiran","seatIndex":3,"totalPoint":5,"roundPoint":5}],"winner":[{"userName":"Kiran","seatIndex":3,"totalPoint":5,"roundPoin":5}]}""";

        /// <summary>
        /// The player started by the current test. Every helper that sends commands uses it, so a
        /// test must assign it from Start before calling Server, Deal, Turn or Thrown.
        /// </summary>
        Player p;

        /// <summary>
        /// Pastes data in as raw JSON, so it must be valid JSON text by itself. For example,
        /// Server("TIME_OUT", "{}") sends server {"en":"TIME_OUT","data":{}}.
        /// </summary>
        void Server(string en, string data) => p.Command("server {\"en\":\"" + en + "\",\"data\":" + data + "}");

        /// <summary>Signed up at a table of four, the other seats filled by JOIN_TABLE (Meena 2, Kiran 3).</summary>
        void Seated(bool full = true)
        {
            // Sign-up comes first so that my id is known (C7) before the table info lays out the
            // seats around mine. With full false the table stops here, with two players and seats
            // 2 and 3 still empty.
            p = Start("callbreak");
            p.Command(SignUp);
            Server("GAME_TABLE_INFO", Table4);
            if (!full) return;
            // Each join names its seat index. The first uses a bare avatar name, which C9 expects
            // as the sprite name; the second uses an absolute URL, which C9 expects to be fetched
            // with a GET.
            Server("JOIN_TABLE", """{"totalPlayers":3,"playerDetails":{"seatIndex":2,"userId":"u310","userName":"Meena","profileURL":"avatar7"}}""");
            Server("JOIN_TABLE", """{"totalPlayers":4,"playerDetails":{"seatIndex":3,"userId":"u412","userName":"Kiran","profileURL":"http://127.0.0.1:3000/avatar/412.png"}}""");
        }

        void Deal(params string[] cards)
        {
            // Cards are written as a suit letter, a space and a rank, with the ace as 14. For
            // example, Deal("S 14", "H 5") sends {"cards":["S 14","H 5"],"dealer":"u205"}.
            Server("SHOW_MY_CARDS", "{\"cards\":[" + string.Join(",", cards.Select(c => "\"" + c + "\"")) + "],\"dealer\":\"u205\"}");
            // Advances time 0.2 seconds so that whatever the game runs over time after a deal has
            // finished before the test sends its next event.
            p.Command("wait 0.2");
        }

        /// <summary>
        /// sequence is the suit led so far, with "N" when nothing is led yet; the user id and the
        /// 15-second time are fixed. A turn for seat 1 is mine, and only that one enables cards
        /// (C14).
        /// </summary>
        void Turn(int seat, string sequence) => Server("USER_TURN_STARTED", "{\"seatIndex\":" + seat + ",\"userId\":1,\"time\":15,\"cardSequence\":\"" + sequence + "\"}");

        /// <summary>
        /// The card sequence is sent empty. C16 still expects the board to take its led suit from
        /// the first thrown card, and C16 also expects a card thrown from my seat to leave my hand.
        /// </summary>
        void Thrown(int seat, string card) => Server("USER_THROW_CARD_SHOW", "{\"card\":\"" + card + "\",\"userObjectId\":\"x\",\"seatIndex\":" + seat + ",\"cardSequence\":\"\",\"turnTimeOut\":false}");

        /// <summary>
        /// Reads an instance field, public or private, by exact name and casts it to T. A wrong
        /// name makes GetField return null, so GetValue throws; a wrong T throws an invalid cast.
        /// </summary>
        static T F<T>(object o, string field) => (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);

        /// <summary>
        /// Returns the first runtime object with that exact name. First throws when there is none,
        /// so a missing object fails the test instead of yielding null.
        /// </summary>
        static GameObject Obj(string name) => Runtime.Objects.First(g => g.name == name);

        static string Text(string name) => Player.TextOf(Obj(name));

        /// <summary>
        /// activeInHierarchy is false when the object or any of its parents is inactive, so a child
        /// of a hidden panel also counts as not shown.
        /// </summary>
        static bool Shown(string name) => Obj(name).activeInHierarchy;

        /// <summary>
        /// Looks a seat up by its server index, not by its place on screen, and throws if no player
        /// has that index.
        /// </summary>
        static PlayerController Seat(int index) => GameController.Instance.AllavailablePlayers.First(x => x.PlayerIndex == index);

        /// <summary>
        /// My hand in the controller's own order. Tests read this order both for the deal order and
        /// for the order of legal cards.
        /// </summary>
        static List<CardController> Hand => F<List<CardController>>(GameController.Instance.ThisPlayer, "CardsforPlayer");

        /// <summary>
        /// Lists the cards whose EventTrigger is enabled, in hand order; this is how the tests read
        /// the legal moves, and it is empty when there are none. A disabled trigger's Execute
        /// returns at once, so a greyed card also ignores OnEndDrag (C15).
        /// </summary>
        static string Enabled => string.Join(" ", Hand.Where(c => c.GetComponent<EventTrigger>().enabled).Select(c => c.myCardName));

        /// <summary>
        /// The name of the clip last played on the audio source object, or null if nothing has
        /// played yet.
        /// </summary>
        static string Played => Obj("_audioSource").GetComponent<AudioSource>().lastPlayed?.name;

        /// <summary>
        /// Counts printed lines that contain text, not occurrences, so a line with two matches
        /// counts once.
        /// </summary>
        int Count(string text) => Printed.Split('\n').Count(l => l.Contains(text));

        [Fact]
        public void C1_ConnectSignsUpWithThePlayerData()
        {
            // With android set, the expected sign-up differs from the SignUp constant: the profile
            // URL is built from the user id, a user token is added, and reconnection is false.
            Start("callbreak", android: true);
            Assert.Contains("""client: req {"en":"SIGNUP","data":{"userId":101,"userName":"Asha","maxSeat":4,"winning_amount":30,"entry_fee":15,"totalRound":5,"profileURL":"http://127.0.0.1:3000/avatar/101.png","utoken":"token-101","reconnection":false}}""", Printed);
        }

        [Fact]
        public void C2_TheTestSignInPanelConnectsToTheAddressOfItsSettingAndReconnectsThere()
        {
            p = Start("callbreak");
            p.Command("type no_Of_Spot 2");
            p.Command("type totalRound 3");
            p.Command("call PlayerData SetDataInSignUp");
            p.Command("call PlayerData OnClickDataSend");
            Assert.Equal("http://127.0.0.1:3000", CallbackTarget.Instance.signUpData.socketURL);
            // A regex, because the user id and the CB name carry generated numbers. maxSeat 2 and
            // totalRound 3 come from the values typed into the panel, and the rest are the panel's
            // defaults.
            Assert.Matches("SIGNUP\",\"data\":{\"userId\":\\d+,\"userName\":\"CB\\d+\",\"maxSeat\":2,\"winning_amount\":30,\"entry_fee\":15,\"totalRound\":3,\"profileURL\":\"avatar15\",\"utoken\":\"YOUR_USER_TOKEN\"", Printed);
            Assert.False(Shown("SignInPanel"));
            // "drop" closes the connection. Three sign-up lines in all means the first plus two
            // more sent while reconnecting within the two seconds.
            p.Command("drop");
            p.Command("wait 2");
            Assert.Equal(3, Count("client: req {\"en\":\"SIGNUP\""));
        }

        [Fact]
        public void C3_MissedPongsWithoutInternetShowThePopupAndTheReturnSignsUpAsAReconnection()
        {
            p = Start("callbreak");
            p.Command("wait 6");
            // The six seconds online pass first. Going offline only afterwards leaves missed pongs
            // as the cause of the popup, while the count below shows that no sign-up went out
            // while offline.
            p.Command("offline");
            p.Command("wait 6");
            Assert.True(Shown("NoInternetPopup"));
            Assert.True(Shown("CallbreakLoading"));
            Assert.Equal(1, Count("client: req {\"en\":\"SIGNUP\""));
            p.Command("online");
            p.Command("wait 1.5");
            Assert.False(Shown("NoInternetPopup"));
            // The sign-up sent when the connection returns marks itself as a reconnection.
            Assert.Contains("\"reconnection\":true", Printed);
            p.Command("drop");
            p.Command("wait 1.5");
            Assert.Equal(3, Count("client: req {\"en\":\"SIGNUP\""));
        }

        [Fact]
        public void C4_BackgroundClosesTheSocketAndForegroundReconnectsBehindTheLoader()
        {
            Seated(false);
            p.Command("pause");
            // Pausing alone moves the game into RECONNECTION, before any resume.
            Assert.Equal(CallBreak.States.GameState.RECONNECTION, F<CallBreak.States.GameState>(GameController.Instance, "gameState"));
            p.Command("resume");
            Assert.True(Shown("CallbreakLoading"));
            Assert.Contains("\"reconnection\":true", Printed);
            // Two sign-ups: the first one and the reconnection after resume.
            Assert.Equal(2, Count("client: req {\"en\":\"SIGNUP\""));
        }

        [Fact]
        public void C5_TheSignalIndicatorFollowsTheNumberedHeartbeatsAndAStaleReplyShowsWeak()
        {
            p = Start("callbreak");
            // Makes heartbeat requests show in Printed so the numbered request can be matched. The
            // setting is static on the server.
            GameServer.PrintHeartbeats = true;
            p.Command("wait 4.6");
            Assert.Contains("client: req {\"en\":\"HEARTBEAT\",\"data\":{\"id\":0}}", Printed);
            Assert.Equal("strong", Text("signalTxt"));
            Assert.Equal("strong", Obj("Signal").GetComponent<Image>().sprite.name);
            // A reply whose id does not match a heartbeat just sent is treated as stale, and the
            // indicator switches to weak.
            Server("HEARTBEAT", """{"id":99}""");
            Assert.Equal("weak", Text("signalTxt"));
        }

        [Fact]
        public void C6_EventsReachTheirHandlersOthersAreLoggedAndAnUnknownNameIsReported()
        {
            Seated(false);
            Server("TIME_OUT", "{}");
            Server("NOT_AN_EVENT", "{}");
            Server("POP_UP", """{"msg":"still here"}""");
            // TIME_OUT has no screen handler, so the test only expects it logged inside a white
            // colour tag.
            Assert.Contains("<color=white> TIME_OUT </color>", Printed);
            // The text of Enum.Parse's error for an unknown name, which shows the event name is
            // parsed into an enum.
            Assert.Contains("Requested value 'NOT_AN_EVENT' was not found", Printed);
            // An event sent after the unknown one is still handled, so one bad name does not stop
            // later events.
            Assert.Equal("still here", Text("AlertText"));
        }

        [Fact]
        public void C7_TheSignUpReplySetsMyId()
        {
            p = Start("callbreak");
            p.Command(SignUp);
            // My id comes from userData._id in the sign-up reply, and the reply is kept whole on
            // the event manager.
            Assert.Equal("u101", GameController.Instance.ThisPlayer._id);
            Assert.Equal(5, CallBreak.EventManager.Instance.signup.userData.totalRound);
        }

        [Theory]
        [InlineData(4, "Asha@1(0,0) @2(-600,0) @3(0,300) Ravi@0(600,0)")]
        [InlineData(2, "Asha@0(0,0) Bot@1(0,300)")]
        public void C8_TheTableLaysOutTheSeatsFromMineRoundTheLayout(int seats, string expected)
        {
            p = Start("callbreak");
            p.Command(SignUp);
            Server("GAME_TABLE_INFO", seats == 4 ? Table4 : Table2);
            var shown = GameController.Instance.AllavailablePlayers.Select(x =>
                $"{x.userName.text}@{x.PlayerIndex}({x.transform.localPosition.x},{x.transform.localPosition.y})");
            // The expected order walks from my seat upwards and wraps. With four seats and mine at
            // 1, seat 2 goes left at (-600,0), seat 3 to the top at (0,300) and seat 0 right at
            // (600,0); with two seats the other player is at the top.
            Assert.Equal(expected, string.Join(" ", shown));
            Assert.Equal(seats == 4 ? "T-77" : "T-2", Text("TableId"));
            Assert.Equal("avatar15", GameController.Instance.ThisPlayer.ImageLoader.profileImage.sprite.name);
            // The loader hides once the table info has arrived.
            Assert.False(Shown("CallbreakLoading"));
        }

        [Fact]
        public void C9_EachJoinerTakesItsOwnSeat()
        {
            Seated();
            Assert.Equal("Meena", Seat(2).userName.text);
            Assert.Equal("Kiran", Seat(3).userName.text);
            Assert.Equal("avatar7", Seat(2).ImageLoader.profileImage.sprite.name);
            Assert.Contains("client: GET http://127.0.0.1:3000/avatar/412.png", Printed);
            Assert.NotNull(Seat(3).ImageLoader.profileImage.sprite);
            // Joins write their ids into the table info kept by the event manager, in seat order.
            Assert.Equal("u205 u101 u310 u412", string.Join(" ", CallBreak.EventManager.Instance.game_table_info.data.seats.Select(s => s._id)));
            Assert.Equal(4, GameController.Instance.AllActivePlayers.Count);
        }

        [Fact]
        public void C10_TheRoundCountdownTicksAndHidesAndTheTipShowsItsSentences()
        {
            Seated();
            Server("ROUND_TIMER_STARTED", """{"timer":3,"round":1,"msg":"Table locked. Wait for the deal."}""");
            Assert.Equal("NEW GAME STARTS IN 3 Seconds", Text("StartMessage"));
            // The message is split at its full stops, with the last one dropped: "Table locked.
            // Wait for the deal." becomes "Table locked\n Wait for the deal".
            Assert.Equal("Table locked\n Wait for the deal", Text("LockedTablemsg"));
            // The round number from the event over totalRound 5 from the sign-up.
            Assert.Equal("Round 1/5", Text("RoundText"));
            p.Command("wait 1.1");
            Assert.Equal("NEW GAME STARTS IN 2 Seconds", Text("StartMessage"));
            // 3.1 seconds after a 3-second countdown, its background is hidden.
            p.Command("wait 2");
            Assert.False(Shown("StartMessageBG"));
            Server("ROUND_TIMER_STARTED", """{"timer":2,"round":2,"msg":""}""");
            // An empty message hides the locked-table background.
            Assert.False(Shown("LockedTableBG"));
        }

        [Fact]
        public void C11_BootCollectionShowsTheStakesFromTheSignUp()
        {
            Seated();
            Server("COLLECT_BOOT_VALUE", """{"totalBootValue":60}""");
            // The event's totalBootValue is 60, but the text shows 30, the sign-up's
            // winning_amount; the entry fee of 15 also comes from the sign-up.
            Assert.Equal("30", Text("TotalBootValueText"));
            Assert.Equal("15", Text("EnteryFee"));
        }

        [Fact]
        public void C12_MyHandIsDealtSortedBySuitAndRankWithTheAceHigh()
        {
            Seated();
            Deal("H 5", "S 14", "C 10", "S 3", "H 13", "D 2", "C 4", "S 9", "H 11", "D 12", "C 14", "D 7", "S 12");
            var hand = Obj("MyCards").transform.Cast<Transform>().Select(t => t.name);
            // Spades, clubs, hearts, then diamonds, each from high rank to low with the ace (14)
            // on top. Names join the full suit word and the rank, so "S 14" becomes Spade14.
            Assert.Equal("Spade14 Spade12 Spade9 Spade3 Club14 Club10 Club4 Heart13 Heart11 Heart5 Diamond12 Diamond7 Diamond2", string.Join(" ", hand));
            Assert.Equal("S 14", Hand[0].myCardName);
            Assert.Equal("Spade", F<string>(Hand[0], "CardType"));
            Assert.Equal(14, F<int>(Hand[0], "CardNumber"));
            Assert.Equal("ShowMyCards", Played);
            // Dealing enables nothing; cards are enabled only on my turn.
            Assert.Empty(Enabled);
        }

        [Fact]
        public void C13_TheBidPanelOpensOnMyTurnOnlyAndMyChoiceIsSentAndShown()
        {
            Seated();
            Deal("S 14", "H 5");
            Server("USER_BID_TURN_STARTED", """{"seatIndex":0,"time":10,"userId":"u205"}""");
            // A bid turn for another seat leaves my panel closed. The press that follows sends
            // nothing, which the single request counted below confirms.
            Assert.False(Shown("bidPanel"));
            p.Command("call Button#Bid3 Press");
            Server("USER_BID", """{"bid":3,"userId":"u205","seatIndex":0}""");
            // The bid score reads hands won over bid, here 0 of 3.
            Assert.Equal("0/3", Seat(0).bidScore.text);
            Assert.Equal("Bid : 3", Seat(0).messageData.bidSelectionText.text);
            Server("USER_BID_TURN_STARTED", """{"seatIndex":1,"time":10,"userId":"u101"}""");
            p.Command("wait 2");
            Assert.True(Shown("bidPanel"));
            // The countdown text two seconds into a ten-second bid turn.
            Assert.Equal("Select your bid in 7 seconds", Text("timerText"));
            p.Command("call Button#Bid4 Press");
            Assert.Equal(1, Count("client: req {\"en\":\"USER_BID\""));
            Assert.Contains("""client: req {"en":"USER_BID","data":{"bid":4,"userId":"u101","seatIndex":1}}""", Printed);
            // Choosing a bid closes the panel at once, but my score changes only when the server
            // echoes the USER_BID.
            Assert.False(Shown("bidPanel"));
            Server("USER_BID", """{"bid":4,"userId":"u101","seatIndex":1}""");
            Assert.Equal("0/4", GameController.Instance.ThisPlayer.bidScore.text);
        }

        [Fact]
        public void C14_MyTurnEnablesOnlyTheLegalCards()
        {
            Seated();
            Deal("H 13", "H 11", "H 5", "S 3");
            Turn(1, "N");
            // With nothing led, every card is legal, listed in hand order (spades first).
            Assert.Equal("S 3 H 13 H 11 H 5", Enabled);
            Assert.Equal("UserTurn", Played);
            Turn(2, "N");
            // Another seat's turn disables all my cards again.
            Assert.Empty(Enabled);
            Thrown(0, "H 9");
            Turn(1, "Heart");
            // Hearts are led with a 9 on the board, so only the hearts that beat it are enabled.
            Assert.Equal("H 13 H 11", Enabled);
            // An illegal card is greyed through the Image on its first child.
            Assert.Equal(GameController.Instance.DisableColor, Hand.First(c => c.myCardName == "H 5").transform.GetChild(0).GetComponent<Image>().color);
        }

        [Theory]
        [InlineData("H 5,H 2,S 3", "H 9", "Heart", "H 5 H 2")]
        [InlineData("H 13,H 5,S 14", "H 9,S 2", "Heart", "H 13 H 5")]
        [InlineData("S 12,S 3,D 9", "H 9", "Heart", "S 12 S 3")]
        [InlineData("S 12,S 3,D 9", "H 9,S 10", "Heart", "S 12")]
        [InlineData("S 3,D 9", "H 9,S 10", "Heart", "S 3 D 9")]
        [InlineData("C 4,D 9", "H 9", "Heart", "C 4 D 9")]
        [InlineData("S 12,S 3,H 5", "S 10", "Spade", "S 12")]
        public void C14_Rules_FollowBeatTrumpOverTrumpElseAny(string hand, string board, string led, string legal)
        {
            Seated();
            Deal(hand.Split(','));
            // Board cards are thrown by seats 0, 2 and 3 in that order, so a case can hold at most
            // three.
            var seats = new[] { 0, 2, 3 };
            var cards = board.Split(',');
            for (int i = 0; i < cards.Length; i++) Thrown(seats[i], cards[i]);
            Turn(1, led);
            // Reading the cases: follow suit, beating the best card when able (rows 1 and 7); once
            // the trick is trumped, any card of the suit will do (row 2); with none of the suit,
            // play a spade (row 3) and over-trump a spade already there (row 4); with no higher
            // spade or no spade at all, any card (rows 5 and 6).
            Assert.Equal(legal, Enabled);
        }

        [Fact]
        public void C14_Rules_TheLastCardGoesByItself()
        {
            Seated();
            Deal("D 9");
            Turn(1, "N");
            // A single card left is thrown on my turn without any drag.
            Assert.Contains("""client: req {"en":"USER_THROW_CARD","data":{"_id":"u101","tableId":"T-77","card":"D 9","seatIndex":1}}""", Printed);
        }

        [Fact]
        public void C15_DroppingALegalCardSendsItAndAGreyedOneCannotBeDragged()
        {
            Seated();
            Deal("H 13", "H 11", "H 5");
            Thrown(0, "H 9");
            Turn(1, "Heart");
            // Heart5 cannot beat the 9, so its trigger is disabled and Execute drops the end of
            // the drag; nothing is sent.
            p.Command("call EventTrigger#Heart5 OnEndDrag");
            p.Command("wait 0.1");
            Assert.DoesNotContain("USER_THROW_CARD\"", Printed);
            // The press comes before the end of the drag, as it would in a real drag.
            p.Command("call CardController#Heart11 OnPointerDown");
            p.Command("call EventTrigger#Heart11 OnEndDrag");
            p.Command("wait 0.1");
            Assert.Contains("""client: req {"en":"USER_THROW_CARD","data":{"_id":"u101","tableId":"T-77","card":"H 11","seatIndex":1}}""", Printed);
            // After a throw, every card is disabled until my next turn.
            Assert.Empty(Enabled);
        }

        [Fact]
        public void C16_AThrownCardFliesToItsSeatsSpotMineFromMyHand()
        {
            Seated();
            Deal("H 13", "H 11", "H 5");
            Turn(0, "N");
            Thrown(0, "H 9");
            Thrown(1, "H 11");
            Thrown(2, "S 2");
            p.Command("wait 0.3");
            Assert.Equal("H 13 H 5", string.Join(" ", Hand.Select(c => c.myCardName)));
            // Throw spots count from my seat: spot = (seat - 1 + 4) % 4. That puts seat 1's card
            // in spot 0, seat 2's in spot 1 and seat 0's in spot 3.
            Assert.Equal("Heart11", Obj("ThrowSpot0").transform.GetChild(0).name);
            Assert.Equal("Spade2", Obj("ThrowSpot1").transform.GetChild(0).name);
            Assert.Equal("Heart9", Obj("ThrowSpot3").transform.GetChild(0).name);
            Assert.Equal(3, BoardController.Instance.CardsInBoard.Count);
            Assert.Equal("Heart", F<string>(BoardController.Instance, "CurrentTypeOfCard"));
        }

        [Fact]
        public void C17_TheTrickGoesToTheWinnerWhoseHandsAreCounted()
        {
            Seated();
            Server("USER_BID", """{"bid":2,"userId":"u310","seatIndex":2}""");
            for (int trick = 1; trick <= 2; trick++)
            {
                Turn(0, "N");
                Thrown(0, "H 9");
                Thrown(2, "S " + (trick + 1));
                // handCount is the winner's running total of tricks, passed here as the trick
                // number.
                Server("WIN_OF_ROUND", "{\"seatIndex\":2,\"handCount\":" + trick + "}");
                p.Command("wait 0.5");
                // After half a second the trick is cleared from the board and from every throw
                // spot.
                Assert.Empty(BoardController.Instance.CardsInBoard);
                Assert.Equal(0, Obj("ThrowSpot1").transform.childCount + Obj("ThrowSpot3").transform.childCount);
                Assert.Equal(trick + "/2", Seat(2).bidScore.text);
            }
            // When the hands won reach the bid (2 of 2), the check mark turns green.
            Assert.Equal(GameController.Instance.greenColor, Seat(2).checkMarkImg.color);
        }

        [Fact]
        public void C18_TheScoreBoardAtTheRoundsEndAndOnTheButton()
        {
            Seated();
            p.Command("call Button#roundScoreBtn Press");
            // Before any turn, the score button sends no request.
            Assert.DoesNotContain("SHOW_SCORE_BOARD", Printed);
            Turn(0, "N");
            p.Command("call Button#roundScoreBtn Press");
            Assert.Contains("""client: req {"en":"SHOW_SCORE_BOARD","data":{"tableId":"T-77"}}""", Printed);
            Server("SHOW_SCORE_BOARD", """{"msg":"No round played yet."}""");
            // A reply with only a message shows that message instead of the board.
            Assert.Equal("No round played yet.", Text("MessageNotifytext"));
            Server("WINNER_DECLARE", "{\"history\":[" + Round1 + "]}");
            Assert.True(Shown("scoreBoardObj") && Shown("crown"));
            Assert.True(F<bool>(GameController.Instance, "IsScoreboardShown"));
            Assert.Equal("Kiran", Text("winnerText"));
            Assert.Equal("Winner", Played);
            // A winner's board hides by itself within six seconds.
            p.Command("wait 6");
            Assert.False(Shown("scoreBoardObj"));
            Server("SHOW_SCORE_BOARD", "{\"history\":[" + Round1 + "]}");
            p.Command("wait 6");
            // A board opened on request is still shown after six seconds and has no crown; it
            // closes only through the close call.
            Assert.True(Shown("scoreBoardObj"));
            Assert.False(Shown("crown"));
            p.Command("call FinishRound CloseFinishroundScreen");
            p.Command("wait 0.5");
            Assert.False(Shown("scoreBoardObj"));
        }

        [Fact]
        public void C18_Rules_TheScoreBoardHasANameRowARowARoundAndATotalRow()
        {
            Seated();
            // Changes only seat 0 in round 2: a round score of 2 and a total of 5.1.
            string round2 = Round1.Replace("Round 1", "Round 2").Replace("\"totalPoint\":3.1,\"roundPoint\":3.1", "\"totalPoint\":5.1,\"roundPoint\":2");
            Server("SHOW_SCORE_BOARD", "{\"history\":[" + Round1 + "," + round2 + "]}");
            var rows = Obj("Rows").transform.Cast<Transform>().Select(r => string.Join("|", r.Cast<Transform>().Select(c => Player.TextOf(c.gameObject))));
            // The total row takes each seat's last totalPoint rather than summing rounds: seat 1
            // shows -4 after -4 in both rounds, not -8.
            Assert.Equal(new[] { "|Ravi|Asha|Meena|Kiran", "Round 1|3.1|-4|2|5", "Round 2|2|-4|2|5", "Total|5.1|-4|2|5" }, rows);
        }

        [Fact]
        public void C19_RejoinRestoresTableBidsHandTableCardsTurnAndTimer()
        {
            Seated();
            Deal("S 14", "S 3", "D 12", "D 2", "H 5");
            Turn(0, "N");
            Thrown(0, "D 9");
            Server("ROUND_TIMER_STARTED", """{"timer":3,"round":2,"msg":"Follow suit. Spades are trump."}""");
            p.Command("pause");
            p.Command("resume");
            // turnCurrentCards is indexed by seat, and "U 0" at my seat means no card there. My
            // currentCards replace the five dealt cards with four, and currentTurn is my id, so
            // the turn resumes on me.
            Server("REJOIN", """{"roundTableData":{"tableId":"T-77","tableState":"ROUND_STARTED","totalPlayers":4,"maxSeat":4,"currentRound":2,"turnCardSequence":"Diamond","currentTurn":"u101","Timer":10,"tt":15,"turnCurrentCards":["D 9","U 0","C 5","D 13"],"seats":[]},"players":[""" +
                """{"userName":"Ravi","_id":"u205","seatIndex":0,"hands":1,"bid":3},{"userName":"Asha","_id":"u101","seatIndex":1,"hands":0,"bid":4,"currentCards":["S 14","S 3","D 12","D 2"]},""" +
                """{"userName":"Meena","_id":"u310","seatIndex":2,"hands":1,"bid":2},{"userName":"Kiran","_id":"u412","seatIndex":3,"hands":2,"bid":1}],"historyData":{}}""");
            Assert.True(Shown("CallbreakLoading"));
            // The loader stays up briefly after the rejoin and hides within 1.2 seconds.
            p.Command("wait 1.2");
            Assert.False(Shown("CallbreakLoading"));
            // Each seat's hands over its bid, taken from the rejoin's players list.
            Assert.Equal("1/3 0/4 1/2 2/1", string.Join(" ", Enumerable.Range(0, 4).Select(i => Seat(i).bidScore.text)));
            Assert.Equal("Round 2/5", Text("RoundText"));
            Assert.Equal("S 14 S 3 D 12 D 2", string.Join(" ", Hand.Select(c => c.myCardName)));
            Assert.Equal(4, Obj("MyCards").transform.childCount);
            // The same spot rule as C16: seat 0 goes to spot 3, seat 2 to spot 1 and seat 3 to
            // spot 2.
            Assert.Equal("Diamond9 Club5 Diamond13", string.Join(" ", new[] { 3, 1, 2 }.Select(i => Obj("ThrowSpot" + i).transform.GetChild(0).name)));
            Assert.Equal(3, BoardController.Instance.CardsInBoard.Count);
            // Diamonds are led and the 13 is the best on the board, so neither of my diamonds can
            // beat it and both are legal.
            Assert.Equal("D 12 D 2", Enabled);
            Assert.False(Shown("LockedTableBG"));
            var ring = GameController.Instance.ThisPlayer.TimerTurnImage;
            Assert.True(ring.gameObject.activeSelf);
            Assert.InRange(ring.fillAmount, 0.9f, 0.99f);
            p.Command("wait 9");
            Assert.True(ring.gameObject.activeSelf);
            p.Command("wait 1");
            // The ring is still shown after nine seconds and gone at ten, matching the rejoin's
            // Timer of 10.
            Assert.False(ring.gameObject.activeSelf);
            Server("USER_BID_TURN_STARTED", """{"seatIndex":1,"time":10,"userId":"u101"}""");
            Server("REJOIN", """{"roundTableData":{"tableId":"T-77","tableState":"BID_ROUND_STARTED","currentRound":3,"turnCardSequence":"N","currentTurn":"u310","Timer":10,"tt":10,"turnCurrentCards":[],"seats":[]},"players":[],"historyData":{}}""");
            // A rejoin into the bid round with another seat's turn keeps my bid panel closed, even
            // after my own bid turn event.
            Assert.False(Shown("bidPanel"));
        }

        [Fact]
        public void C20_LeavingTheTableFreesTheSeatForTheNextJoiner()
        {
            Seated();
            Server("LEAVE_TABLE", """{"_id":"u310","seatIndex":2,"userId":310,"msg":"left"}""");
            Assert.Equal("Waiting...", Seat(2).userName.text);
            // The same leave a second time must not fail; the check for no printed exception below
            // covers it.
            Server("LEAVE_TABLE", """{"_id":"u310","seatIndex":2,"userId":310,"msg":"left"}""");
            Server("JOIN_TABLE", """{"totalPlayers":4,"playerDetails":{"seatIndex":2,"userId":"u520","userName":"Dev","profileURL":"avatar2"}}""");
            Assert.Equal("Dev", Seat(2).userName.text);
            // The newcomer's id replaces the leaver's at seat 2, and the active count stays at
            // four.
            Assert.Equal("u205 u101 u520 u412", string.Join(" ", CallBreak.EventManager.Instance.game_table_info.data.seats.Select(s => s._id)));
            Assert.Equal(4, GameController.Instance.AllActivePlayers.Count);
            Assert.DoesNotContain("Exception", Printed);
            p.Command("key Escape");
            Assert.True(Shown("leaveTablePopupObj"));
            p.Command("call GameController SendLeaveTableEvent");
            p.Command("call GameController SendLeaveRoomEvent");
            Server("LEAVE_ROOM", "{}");
            Assert.Contains("""client: req {"en":"LEAVE_TABLE","data":{"_id":"u101","seatIndex":1,"userId":101,"tableId":"T-77"}}""", Printed);
            Assert.Contains("client: req {\"en\":\"LEAVE_ROOM\"", Printed);
            // The server's LEAVE_ROOM reply is expected only as a white log line.
            Assert.Contains("<color=white> LEAVE_ROOM </color>", Printed);
        }

        [Fact]
        public void C21_AServerAlertOpensTheAlertPopupOverTheLoader()
        {
            Seated();
            p.Command("pause");
            p.Command("resume");
            Server("POP_UP", """{"msg":"Server restarts soon."}""");
            Assert.True(Shown("alertPopupObj"));
            Assert.Equal("Server restarts soon.", Text("AlertText"));
            // The alert replaces the loader that the reconnect had shown.
            Assert.False(Shown("CallbreakLoading"));
            p.Command("call GameManager CloseAlertPopup");
            Assert.False(Shown("alertPopupObj"));
        }

        [Fact]
        public void C22_ExitHandsBackToTheNativeApp()
        {
            p = Start("callbreak", android: true);
            p.Command("call GameController OnClickExitGame");
            Assert.True(Shown("CallbreakLoading"));
            Assert.Contains("native: callJavaMethod closeUnity", Printed);
            // Exit shows the loader, hands control back to the native app and stops the player.
            Assert.False(p.Running);
        }

        [Fact]
        public void C23_MenuGameInfoHowToPlaySoundToggleClockAndLoader()
        {
            p = Start("callbreak");
            p.Command("pause");
            p.Command("resume");
            var spin = Obj("LoaderImage").transform.eulerAngles.z;
            p.Command("wait 0.1");
            // The loader image spins while it is shown, so its z angle changes within 0.1 seconds.
            Assert.NotEqual(spin, Obj("LoaderImage").transform.eulerAngles.z);
            Assert.Matches(@"^\d\d:\d\d:\d\d$", Text("timeText"));
            p.Command("call GameManager OpenMenuPopup");
            p.Command("wait 0.5");
            // The menu slides in to x 315 within half a second, and closing slides it back to
            // -315.
            Assert.Equal(315f, Obj("menupopupObj").transform.localPosition.x);
            p.Command("call BackToLobby onClickSound");
            Assert.Equal("SoundOff", Obj("soundImg").GetComponent<Image>().sprite.name);
            p.Command("call BackToLobby OnClickGameInfoPopup");
            // Opening game info closes the menu, so the menu has to be opened again before the
            // next sound toggle.
            Assert.True(Shown("GameInfoPopup") && !Shown("menupopupObj"));
            p.Command("call Button#CloseGameInfo Press");
            p.Command("call GameManager OpenMenuPopup");
            p.Command("call BackToLobby onClickSound");
            Assert.Equal("SoundOn", Obj("soundImg").GetComponent<Image>().sprite.name);
            p.Command("call BackToLobby onClickHowtoplay");
            Assert.True(Shown("HowtoPlayscreen") && !Shown("GameInfoPopup"));
            p.Command("call Button#CloseHowtoPlay Press");
            Assert.False(Shown("HowtoPlayscreen"));
            p.Command("call GameManager OpenMenuPopup");
            p.Command("call GameManager CloseMenuPopup");
            p.Command("wait 0.5");
            Assert.False(Shown("menupopupObj"));
            Assert.Equal(-315f, Obj("menupopupObj").transform.localPosition.x);
        }

        [Fact]
        public void C24_SoundEffectsFollowTheSoundSetting()
        {
            Seated();
            p.Command("call GameController PlayButtonSound");
            Assert.Equal("ButtonClick", Played);
            Turn(2, "N");
            // Another seat's turn plays no turn sound, so the last clip is unchanged.
            Assert.Equal("ButtonClick", Played);
            p.Command("call GameManager OpenMenuPopup");
            p.Command("call BackToLobby onClickSound");
            Deal("S 14", "H 5");
            Turn(1, "N");
            Assert.Equal("ButtonClick", Played);
            // With sound off, even my own turn requests no clip, and the last clip stays the
            // button click.
            Assert.DoesNotContain("Requesting to play UserTurn", Printed);
        }
    }
}
