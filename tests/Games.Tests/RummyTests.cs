/*
 * Drives the rummy client through a scripted player. Each test starts it with the rummy player
 * data, feeds it server messages and input as text commands through player.Command, then checks
 * the client requests it printed and the objects in the scene. The string helpers build the
 * server's JSON for seats, tables and turns. The setup methods build on each other in order:
 * Seated starts and seats the player, Dealt adds the wild card and the hand, and Picked adds my
 * turn and a pick from the closed deck. The P tests follow table jobs from sign-up to leaving, and
 * the R tests call the client's rule methods by reflection on hand-made or rearranged cards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Rummy;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Seat = Rummy.Player;
using Profile = Rummy.UserData;

namespace Games.Tests
{
    /// <summary>Rummy at the table: each job from the start (player data rummy.json: Asha, user 101, 6 seats, "Point").</summary>
    public class RummyTests : PlayerTest
    {
        /// <summary>
        /// Thirteen cards named type-number-deck, the same form Cards builds. Their numbers add up
        /// to the 46 expected right after the deal: 3+4+5+2+3+4+6+2+3+2+6+6, with 0 for j-1-0.
        /// </summary>
        const string Hand = "[\"k-3-0\",\"k-4-0\",\"k-5-0\",\"l-2-0\",\"l-3-0\",\"c-4-1\",\"f-6-0\",\"c-2-0\",\"f-3-0\",\"k-2-1\",\"l-6-0\",\"k-6-1\",\"j-1-0\"]";
        /// <summary>
        /// The player under test; every test assigns it through Start or StartVariant before any
        /// helper sends it a command.
        /// </summary>
        global::Player player;

        /// <summary>Engine.Reset forgets the objects of the test before without disabling them: their handlers
        /// of the game's static events go with them.</summary>
        public RummyTests()
        {
            // Sets to null every static field of delegate type, public or not, on both classes.
            // The backing fields of field-like events are among them, so a handler left by an
            // earlier test no longer fires.
            foreach (var type in new[] { typeof(SocketHendler), typeof(CardManager) })
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
        }

        /// <summary>
        /// One seat: pp is the seat number as text (P21 expects the avatar sprite "2" for my seat
        /// 2), with 500 chips and status playing. extra is pasted in before the closing brace, so
        /// it must begin with a comma.
        /// </summary>
        static string SeatJson(int si, string uid, string name, string extra = "") =>
            $"{{\"si\":{si},\"uid\":\"{uid}\",\"un\":\"{name}\",\"pp\":\"{si}\",\"Chips\":\"500\",\"totalCash\":\"100\",\"s\":\"playing\",\"dps\":\"0\",\"tdps\":\"0\",\"secTime\":\"20\"{extra}}}";

        /// <summary>The table the server answers the sign-up with: Bo at seat 0, me at seat 2, Cy at seat 4 of six.</summary>
        static string TableJson(string tst = "", string more = "", string mine = "", string en = "SignUp") =>
            $"{{\"en\":\"{en}\",\"data\":{{\"_id\":\"tb1\",\"table_name\":\"Points Rummy\",\"theme\":\"red\",\"bv\":\"10\",\"tst\":\"{tst}\",\"stdP\":[]{more}," +
            $"\"pi\":[{SeatJson(0, "201", "Bo")},{{}},{SeatJson(2, "101", "Asha", mine)},{{}},{SeatJson(4, "301", "Cy")},{{}}]}}}}";

        /// <summary>
        /// Each line goes to the player as one command, in the order given; waits are commands too,
        /// so all timing lies in the lines passed.
        /// </summary>
        void Do(params string[] lines) { foreach (var line in lines) player.Command(line); }

        /// <summary>
        /// Wraps a payload as a server message with event name en; data must already be valid JSON,
        /// as it is inserted unquoted.
        /// </summary>
        void Server(string en, string data) => player.Command("server {\"en\":\"" + en + "\",\"data\":" + data + "}");

        /// <summary>Started and seated by the answer to the sign-up.</summary>
        void Seated(string tst = "", string more = "", string mine = "")
        {
            player = Start("rummy");
            // The half-second wait lets the sign-up answer be applied before any seat is read.
            Do("server " + TableJson(tst, more, mine), "wait 0.5");
        }

        /// <summary>Seated, then the wild card (c-9) and my 13 cards are dealt.</summary>
        void Dealt(string hand = Hand)
        {
            Seated();
            // DWC names dealer seat 0, the wild card c-9-0 and the first open card l-4-1; P10
            // expects l-4-1 at the head of the discard history.
            Server("DWC", "{\"dealer\":0,\"wildCard\":\"c-9-0\",\"tCard\":\"l-4-1\"}");
            Server("SMC", "{\"cards\":" + hand + "}");
            // Five seconds pass after SMC before any test reads card_group_list.
            Do("wait 5");
        }

        void Turn(string uid, int si, bool firstPick = false)
        {
            // UTS gives the turn to the seat with this uid. firstPick true is the case in P7 where
            // a joker discarded to the open deck may still be picked.
            Server("UTS", $"{{\"uid\":\"{uid}\",\"si\":{si},\"t\":30,\"time\":20,\"firstPick\":{(firstPick ? "true" : "false")}}}");
            Do("wait 1.2");
        }

        /// <summary>My turn, and I pick k-7-0 from the closed deck.</summary>
        void Picked(string card = "k-7-0")
        {
            Turn("101", 2);
            // The tap on the closed deck sends the pick request; the server's PFCD reply then
            // names the card, which brings my hand to 14.
            Do("call CardController#closeCard OnPointerDown");
            Server("PFCD", $"{{\"uid\":\"101\",\"si\":2,\"card\":\"{card}\"}}");
            Do("wait 1.5");
        }

        static PlayerController Table => PlayerController.Inst;

        /// <summary>
        /// Looks a card up by name across all groups; First throws when no group holds it, so
        /// callers must name a card that is in the hand.
        /// </summary>
        static CardController Card(string name) => Table.card_group_list.SelectMany(g => g).First(c => c.name == name);

        /// <summary>
        /// Taps the card through its game object, then waits 0.3 s; a second tap on a selected card
        /// deselects it (P8).
        /// </summary>
        void Tap(string card) => Do($"call CardController#{Card(card).gameObject.name} OnPointerDown", "wait 0.3");

        /// <summary>
        /// Keeps only the requests the client sent, one per line, so assertions on Sent ignore
        /// server messages and other printed lines.
        /// </summary>
        string Sent => string.Join("\n", Printed.Split('\n').Where(l => l.StartsWith("client: req ")));

        /// <summary>
        /// Counts non-overlapping occurrences in all printed output: splitting gives one more piece
        /// than there are matches, so two SignUp requests give three pieces and a count of 2.
        /// </summary>
        int Count(string text) => Printed.Split(text).Length - 1;

        static string Text(GameObject go) => go.GetComponent<Text>().text;

        static string Alert => Text(PlayingUI.Inst.AlertMsgBg.transform.GetChild(0).gameObject);

        /// <summary>
        /// slot is a table slot, not a server seat: R8 shows that slot k holds seat (my seat + k)
        /// mod 6.
        /// </summary>
        static string SeatText(int slot, string child) => Text(Table.playerList[slot].transform.Find(child).gameObject);

        /// <summary>
        /// The hand as card names, group by group, in display order.
        /// </summary>
        static List<List<string>> Groups => Table.card_group_list.Select(g => g.Select(c => c.name).ToList()).ToList();

        static object Get(object target, string field)
        {
            // Passing a Type reads its static members; an object reads members of its runtime
            // type.
            var type = target as Type ?? target.GetType();
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            // A field is read first, on null for a Type. A field that is absent or holds null
            // falls through to the property lookup.
            return (object)type.GetField(field, all)?.GetValue(target is Type ? null : target) ?? type.GetProperty(field, all)?.GetValue(target);
        }

        /// <summary>
        /// Sets an instance field on the target's runtime type; R5 uses it to plant a selection of
        /// cards.
        /// </summary>
        static void SetField(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>
        /// Invokes the first method of any visibility with this name and parameter count; overloads
        /// with the same count are not told apart.
        /// </summary>
        static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);

        /// <summary>
        /// Private state read by reflection: the table's game state and user status, and my profile
        /// held by the game manager.
        /// </summary>
        static GameState State => (GameState)Get(Table, "_gameState");
        static UserStatus Status => (UserStatus)Get(Table, "_userStatus");
        static Profile Me => (Profile)Get(Rummy.GameManager.Inst, "_userProfile");

        // ---- the jobs ---------------------------------------------------------------------------------------

        [Fact]
        public void P1_ConnectsSignsUpDecryptsAnswersHeartbeatsAndReconnects()
        {
            player = Start("rummy");
            // Heartbeats are printed only while this flag is on, so the HB check below can see
            // them.
            GameServer.PrintHeartbeats = true;
            // The sign-up goes out as soon as the player starts, carrying mode Point and user 101
            // from the player data.
            Assert.Contains("client: req {\"en\":\"SignUp\",\"data\":{\"game_mode\":\"Point\",\"user_id\":\"101\",\"user_name\":\"Asha\",\"utoken\":\"token-101\"", Printed);
            // Seven seconds of waiting let the first heartbeat, id 0, go out.
            Do("wait 7");
            Assert.Contains("client: HB {\"id\":0}", Printed);
            Assert.Equal(SocketState.Running, SocketHendler.Inst.socketState);
            Do("server " + TableJson(), "wait 0.5");
            // My seat 2 is drawn in slot 0.
            Assert.Equal("Asha", SeatText(0, "UserName"));

            // A dropped connection makes the client sign up again within four seconds and show the
            // reconnect text.
            Do("drop", "wait 4");
            Assert.Equal(2, Count("client: req {\"en\":\"SignUp\""));
            Assert.Equal("Reconnecting..", PreLoader.Inst.PreLoader_Text.text);
            // Offline and then online again: once the network is back, a third sign-up follows.
            Do("offline", "wait 4", "online", "wait 5");
            Assert.Equal(3, Count("client: req {\"en\":\"SignUp\""));
        }

        [Fact]
        public void P2_TheSignalFollowsTheHeartbeatsRoundTrip()
        {
            player = Start("rummy");
            Do("wait 7");
            var signal = Rummy.SignalManager.Inst.SignalIndicator_Bg.transform;
            // After seven seconds of heartbeats the measured round trip reads strong.
            Assert.Equal("strong", Text(signal.Find("signalTxt").gameObject));
            // Shownetwork takes a round trip in milliseconds: 250 reads medium, 700 weak.
            Rummy.SignalManager.Inst.Shownetwork(250);
            Assert.Equal("medium", Text(signal.Find("signalTxt").gameObject));
            Rummy.SignalManager.Inst.Shownetwork(700);
            Assert.Equal("weak", Text(signal.Find("signalTxt").gameObject));
            // Going offline for 2.5 s turns the label to offline.
            Do("offline", "wait 2.5");
            Assert.Equal("offline", Text(signal.Find("signalTxt").gameObject));
        }

        [Fact]
        public void P3_EntersTheTableMySeatFirstAndAPlayerJoins()
        {
            Seated();
            // Slots run from my seat: seat 2 (Asha) is in slot 0, seat 4 (Cy) in slot 2 and seat 0
            // (Bo) in slot 4.
            Assert.Equal(new[] { "Asha", "", "Cy", "", "Bo", "" }, Table.playerList.Select(p => Text(p.UserName)));
            Assert.Equal(2, Me.UserSeatIndex);
            Assert.Equal("10", Text(PlayingUI.Inst.BetChips));
            // A first entry: an empty seat is free, not left.
            Assert.NotEqual("LEFT", SeatText(1, "DropedView/Label"));
            Assert.Equal("Waiting for other player to join.", Alert);
            // Di joins at seat 3, which lands in slot (3 − 2) mod 6 = 1 and becomes Allowed.
            Server("JT", SeatJson(3, "401", "Di"));
            Assert.Equal("Di", SeatText(1, "UserName"));
            Assert.Equal(SeatStatus.Allowed, Table.playerList[1]._seatStatus);
            // A seat that is taken refuses a player, who is not counted: the last two fill the table.
            Server("JT", SeatJson(4, "999", "Zed"));
            Assert.Equal("Cy", SeatText(2, "UserName"));
            Server("JT", SeatJson(5, "501", "Ed"));
            Server("JT", SeatJson(1, "601", "Fa"));
            // With all six seats filled, the waiting alert is scaled to zero.
            Assert.Equal(Vector3.zero, PlayingUI.Inst.AlertMsgBg.transform.localScale);
        }

        [Fact]
        public void P4_RoundStartsWithTimerBootTossWildCardAndTheDeal()
        {
            Seated();
            // A five-second start timer; after two seconds of waits the text reads 4.
            Server("RTS", "{\"Timer\":5}");
            Do("wait 2");
            Assert.Equal("New Game begins in 4", PlayingUI.Inst.timerStartText.text);
            // CBV shows a pile of 10, the boot, on my slot, then gathers the piles into a total
            // that reads pv 30.
            Server("CBV", "{\"pv\":\"30\",\"prize\":\"30\",\"bv\":\"10\"}");
            Assert.Equal("10", Text(Table.playerList[0].transform.Find("TempChipsToCut(Clone)/Bg/totalchips").gameObject));
            string Total() => Text(GameObject.Find("TotalCollectsChips").transform.Find("Bg/totalchips").gameObject);
            // The swap to the total pile waits on real time (Task.Delay in the code), then resumes on the frame loop.
            for (int i = 0; i < 50 && Total() != "30"; i++) { Thread.Sleep(100); Do("wait 0.1"); }
            Assert.Equal("30", Total());
            Server("TOSS", "{\"toss\":true,\"dealer\":0,\"tcards\":[{\"uid\":\"201\",\"si\":0,\"tcard\":\"k-13-0\"},{\"uid\":\"101\",\"si\":2,\"tcard\":\"c-5-1\"}]}");
            Assert.Equal("Bo won the toss and will play first.", Alert);
            Server("DWC", "{\"dealer\":0,\"wildCard\":\"c-9-0\",\"tCard\":\"l-4-1\"}");
            Server("SMC", "{\"cards\":" + Hand + "}");
            Do("wait 5");
            // Sprite names drop the deck part, so c-9-0 shows as c-9.
            Assert.Equal("c-9", Table.wildCard.GetComponent<Image>().sprite.name);
            // Dealer 0 is Bo at seat 0, in slot 4, whose dealer mark is shown.
            Assert.Equal(Vector3.one, Table.playerList[4].Dealer.transform.localScale);
            Assert.Equal(13, Table.card_group_list.Sum(g => g.Count));
            // After the deal the client sends its grouping with SCD, the dealt order leading.
            Assert.Contains("client: req {\"en\":\"SCD\",\"data\":{\"gCards\":[[\"k-3-0\",\"k-4-0\",\"k-5-0\",\"l-2-0\"", Printed);
            // 46 is the sum of the hand's numbers, with the j card counting 0.
            Assert.Equal("46", Text(PlayingUI.Inst.YourScore));
        }

        [Theory]
        [InlineData("RoundTimerStarted")]
        [InlineData("CardsDealt")]
        [InlineData("RoundStarted")]
        [InlineData("Finished")]
        [InlineData("winnerDeclared")]
        public void P5_RejoinRestoresTheTableInEachState(string tst)
        {
            // The open deck holds l-4-1 under c-7-0. The turn and trnuid are mine, Bo is the
            // finishing player, and the active seats are 0 and 2.
            const string more = ",\"oDeck\":[\"l-4-1\",\"c-7-0\"],\"wildCard\":\"c-9-0\",\"dealer\":0,\"turn\":2,\"Timer\":25,\"secT\":false,\"trnuid\":\"101\",\"fnsPlayer\":\"201\",\"asi\":[0,2]";
            // My saved grouping: the three-card run, then the other ten cards in one group.
            const string mine = ",\"sort\":true,\"cards\":" + Hand + ",\"gCards\":[[\"k-3-0\",\"k-4-0\",\"k-5-0\"],[\"l-2-0\",\"l-3-0\",\"c-4-1\",\"f-6-0\",\"c-2-0\",\"f-3-0\",\"k-2-1\",\"l-6-0\",\"k-6-1\",\"j-1-0\"]]";
            Seated(tst, more, mine);
            Do("wait 1.5");
            // The table status from tst is kept on the game manager exactly as given.
            Assert.Equal(tst, Get(Rummy.GameManager.Inst, "_tableStatus"));
            switch (tst)
            {
                case "RoundTimerStarted":
                    Assert.StartsWith("New Game begins in", PlayingUI.Inst.timerStartText.text);
                    break;
                // The top of the open deck, c-7, is shown; only RoundStarted, with my turn, puts
                // the state in CardPick.
                case "CardsDealt":
                case "RoundStarted":
                    Assert.Equal(new[] { "k-3-0", "k-4-0", "k-5-0" }, Groups[0]);
                    Assert.Equal("c-7", Table.openCard.GetComponent<Image>().sprite.name);
                    Assert.Equal(tst == "RoundStarted" ? GameState.CardPick : GameState.None, State);
                    break;
                case "Finished":
                    // In Finished, the top card c-7 sits on the finish slot and the card under it,
                    // l-4, on the open deck.
                    Assert.Equal("c-7", Table.finishCard.GetComponent<Image>().sprite.name);
                    Assert.Equal("l-4", Table.openCard.GetComponent<Image>().sprite.name);
                    break;
                default:
                    // Once a winner is declared, no hand is rebuilt.
                    Assert.Empty(Table.card_group_list);
                    break;
            }
        }

        [Fact]
        public void P6_TurnsSecondaryTimerAndATimeoutThatThrowsMyCard()
        {
            Dealt();
            // Bo's turn: seat 0's timer, in slot 4, is shown, and my state stays None.
            Turn("201", 0);
            Assert.Equal(Vector3.one, Table.playerList[4].Timer.transform.localScale);
            Assert.Equal(GameState.None, State);
            // USTS moves Bo onto the secondary timer.
            Server("USTS", "{\"uid\":\"201\",\"si\":0,\"t\":10,\"time\":20}");
            Do("wait 2");
            Assert.Equal(TimerState.SecondryTimerRunning, Table.playerList[4]._timerState);
            Picked();
            // The pick request carries no data; the server's PFCD reply names the card.
            Assert.Contains("client: req {\"en\":\"PFCD\",\"data\":{}}", Sent);
            Assert.Equal(GameState.CardDiscard, State);
            // UTO on my turn throws ctth, the card just picked. The state becomes TurnPass and the
            // hand is back to 13 cards without k-7-0.
            Server("UTO", "{\"si\":2,\"uid\":\"101\",\"ctth\":\"k-7-0\"}");
            Do("wait 1.5");
            Assert.Equal(GameState.TurnPass, State);
            Assert.DoesNotContain("k-7-0", Groups.SelectMany(g => g));
            Assert.Equal(13, Groups.Sum(g => g.Count));
        }

        [Fact]
        public void P7_PicksFromTheClosedAndTheOpenDeckAndRefusesADiscardedJoker()
        {
            Dealt();
            // Not my turn: the closed deck answers with an alert and sends no PFCD.
            Do("call CardController#closeCard OnPointerDown", "wait 0.2");
            Assert.Equal("Please wait for your TURN", Alert);
            Assert.DoesNotContain("PFCD", Sent);
            // Bo discards j-2-0, so a joker now tops the open deck.
            Server("DSCRD", "{\"uid\":\"201\",\"si\":0,\"card\":\"j-2-0\",\"finish\":false,\"cdd\":false}");
            Turn("101", 2);
            // On a plain turn the open deck refuses the discarded joker and sends no PFOD.
            Do("call CardController#openCard OnPointerDown", "wait 0.2");
            Assert.Equal("Oops! You cannot PICK a discarded JOKER card", Alert);
            Assert.DoesNotContain("PFOD", Sent);
            // One turn sends one pick: a second tap on the closed deck sends nothing.
            Do("call CardController#closeCard OnPointerDown", "call CardController#closeCard OnPointerDown");
            Assert.Equal(1, Count("client: req {\"en\":\"PFCD\""));

            // With firstPick true the same joker can be picked. PFOD goes out, the card ends the
            // last group for 14 cards, and the open deck shows l-4 again.
            Turn("101", 2, firstPick: true);
            Do("call CardController#openCard OnPointerDown");
            Assert.Contains("client: req {\"en\":\"PFOD\",\"data\":{}}", Sent);
            Server("PFOD", "{\"uid\":\"101\",\"si\":2,\"card\":\"j-2-0\"}");
            Do("wait 1.5");
            Assert.Equal("j-2-0", Groups.Last().Last());
            Assert.Equal(14, Groups.Sum(g => g.Count));
            Assert.Equal("l-4", Table.openCard.GetComponent<Image>().sprite.name);

            // Another seat's pick leaves my hand at 14.
            Server("PFCD", "{\"uid\":\"201\",\"si\":0,\"card\":\"c-8-0\"}");
            Do("wait 1.5");
            Assert.Equal(14, Groups.Sum(g => g.Count));
        }

        [Fact]
        public void P8_SelectsGroupsAndSortsTheHandWithLabelsScoreAndScd()
        {
            Dealt();
            Picked();
            // Short sorts the hand: SORT is sent, then SCD with the new groups, the first being
            // k-2-1 through k-7-0.
            Do("call CardManager OnButtonClick Short", "wait 0.5");
            Assert.Contains("client: req {\"en\":\"SORT\",\"data\":{}}", Sent);
            Assert.Contains("client: req {\"en\":\"SCD\",\"data\":{\"gCards\":[[\"k-2-1\",\"k-3-0\",\"k-4-0\",\"k-5-0\",\"k-6-1\",\"k-7-0\"]", Printed);
            // The score is still the sum of all 14 cards, 46 + 7 = 53; a pure sequence on its own
            // cuts no points.
            Assert.Equal("Pure Sequence", Labels()[0]);
            Assert.Equal("53", Text(PlayingUI.Inst.YourScore));

            Tap("k-3-0");
            // Tapping k-3-0 twice selects it and then deselects it, leaving no selection.
            Tap("k-3-0");
            Assert.Empty((List<CardController>)Get(RummyGS.Inst, "SelectedCard"));
            Tap("l-2-0");
            // With one card selected the Group button stays hidden; three selected cards show it.
            Assert.Equal(Vector3.zero, PlayingUI.Inst.GroupBtn.transform.localScale);
            Tap("l-3-0");
            Tap("j-1-0");
            Assert.Equal(Vector3.one, PlayingUI.Inst.GroupBtn.transform.localScale);
            // Grouping puts the selection in one group ordered j-1-0, l-2-0, l-3-0, and does not
            // send SORT a second time.
            Do("call CardManager OnButtonClick Group", "wait 0.5");
            Assert.Equal(new[] { "j-1-0", "l-2-0", "l-3-0" }, Groups.First(g => g.Contains("j-1-0")));
            Assert.Equal(1, Count("client: req {\"en\":\"SORT\""));
            Assert.Equal(new[] { "Pure Sequence", "Impure Sequence" }, Labels().Take(2));
            // With a pure and an impure sequence both cut, the rest counts: l-6 6 + f-3 3 + f-6 6
            // + c-2 2 + c-4 4 = 21.
            Assert.Equal("21", Text(PlayingUI.Inst.YourScore));
        }

        /// <summary>
        /// The group labels that are not empty, in child order.
        /// </summary>
        static List<string> Labels() =>
            GameObject.Find("GroupTypeParent").GetComponentsInChildren<Text>().Select(t => t.text).Where(t => t != "").ToList();

        /// <summary>Drags the card by the pointer until its centre is on target (screen pixels: 192 to a world unit).</summary>
        void Drag(string card, Vector3 target)
        {
            // d is the world offset times 192, added to the pointer's start at (500, 500). Two
            // drag calls follow the move before the pointer is released.
            var go = Card(card).gameObject.name;
            var d = (target - Card(card).transform.position) * 192f;
            Do("mouse down 500 500", $"call CardController#{go} OnStartDrag",
                $"mouse move {500 + d.x} {500 + d.y}", $"call CardController#{go} OnDrag", $"call CardController#{go} OnDrag",
                $"call CardController#{go} OnPointerUp", "mouse up 0 0", "wait 1");
        }

        [Fact]
        public void P9_DragsACardWithinTheHandOntoTheOpenDeckAndOntoTheFinishSlot()
        {
            Dealt();
            Turn("101", 2);
            // Before picking, a drag onto the open deck only raises the alert and discards
            // nothing.
            Drag("k-6-1", Table.openCard.transform.position);
            Assert.Equal("Please pick-up card first", Alert);
            Assert.DoesNotContain("DSCRD", Sent);
            Picked();
            // Dropped 0.2 units left of k-3-0's centre, the joker lands just before it, at the
            // head of the group.
            Drag("j-1-0", Card("k-3-0").transform.position + new Vector3(-0.2f, 0f, 0f));
            Assert.Equal(new[] { "j-1-0", "k-3-0" }, Groups[0].Take(2));
            // After a pick, dropping a card on the open deck discards it: DSCRD names k-6-1.
            Drag("k-6-1", Table.openCard.transform.position);
            Assert.Contains("client: req {\"en\":\"DSCRD\",\"data\":{\"card\":\"k-6-1\"}}", Sent);
            Server("DSCRD", "{\"uid\":\"101\",\"si\":2,\"card\":\"k-6-1\",\"finish\":false,\"cdd\":false}");
            Do("wait 1.5");

            Picked("c-8-0");
            // Dropping the picked card on the finish slot opens the finish popup and takes the
            // card out of the hand, back to 13.
            Drag("c-8-0", Table.finishCard.transform.position);
            Assert.Equal("FinishGame", PlayingPopUp.Inst.name);
            Assert.Equal(13, Groups.Sum(g => g.Count));
        }

        [Fact]
        public void P10_DiscardsAndShowsTheDiscardHistory()
        {
            Dealt();
            Turn("101", 2);
            // Before the pick, the Discard button sends nothing.
            Tap("c-2-0");
            Do("call CardManager OnClickDiscardBtn");
            Assert.DoesNotContain("DSCRD", Sent);
            Picked();
            Tap("c-2-0");
            // After the pick, a single selected card shows the Discard button.
            Assert.Equal(Vector3.one, PlayingUI.Inst.DiscardBtn.transform.localScale);
            Do("call CardManager OnClickDiscardBtn");
            Assert.Contains("client: req {\"en\":\"DSCRD\",\"data\":{\"card\":\"c-2-0\"}}", Sent);
            Server("DSCRD", "{\"uid\":\"101\",\"si\":2,\"card\":\"c-2-0\",\"finish\":false,\"cdd\":false}");
            Do("wait 1.5");
            Assert.Equal(13, Groups.Sum(g => g.Count));
            Assert.Equal("c-2", Table.openCard.GetComponent<Image>().sprite.name);
            // The history holds the first open card l-4-1 from DWC, then my discard.
            Assert.Equal(new[] { "l-4-1", "c-2-0" }, CardManager.Inst.DiscardedCardList);

            Do("call PlayingUI OnClickBtn DiscardedCard");
            Assert.Contains("client: req {\"en\":\"DC\",\"data\":{}}", Sent);
            // Each of the three cards in the DC answer gets a child under the history parent.
            Server("DC", "{\"dscd\":[\"l-4-1\",\"j-2-0\",\"c-2-0\"]}");
            Assert.Equal(3, CardManager.Inst.DiscardedCardParent.transform.childCount);
        }

        [Fact]
        public void P11_FinishesDeclaresAndHearsValidAndInvalidDeclares()
        {
            Dealt();
            Picked();
            // Selecting the picked card and pressing Finish asks for confirmation; answering No
            // keeps all 14 cards.
            Tap("k-7-0");
            Do("call CardManager OnClickFinishBtn", "wait 1");
            Assert.Equal("FinishGame", PlayingPopUp.Inst.name);
            Do("call PlayingPopUp OnClickPopUpBtn No", "wait 1");
            Assert.Equal(14, Groups.Sum(g => g.Count));
            Tap("k-7-0");
            Do("call CardManager OnClickFinishBtn", "wait 1", "call PlayingPopUp OnClickPopUpBtn Yes");
            // Yes sends FNS with the selected card.
            Assert.Contains("client: req {\"en\":\"FNS\",\"data\":{\"card\":\"k-7-0\"}}", Sent);
            // The server's FNS for my seat puts me in the Finish state with the declare prompt.
            Server("FNS", "{\"uid\":\"101\",\"si\":2,\"card\":\"k-7-0\",\"t\":30,\"asi\":[0,2,4]}");
            Do("wait 1");
            Assert.Equal(GameState.Finish, State);
            Assert.Equal("You have finished. Group your cards and declare.", Text(PlayingUI.Inst.DeclareLable.transform.GetChild(0).gameObject));

            // Declaring without grouping sends every card as dwd, with pure, seq and set empty.
            Do("call CardManager OnButtonClick Declare", "call PlayingPopUp OnClickPopUpBtn Yes");
            Assert.Contains("client: req {\"en\":\"DECL\",\"data\":{\"dCards\":{\"pure\":[],\"seq\":[],\"set\":[],\"dwd\":[\"k-3-0\",", Sent);
            // INDECL for my seat puts ocard k-7-0 back on the open deck.
            Server("INDECL", "{\"si\":2,\"ocard\":\"k-7-0\",\"asi\":[0,4],\"sort\":[{\"uid\":\"101\",\"sort\":true}]}");
            Do("wait 1");
            Assert.Equal("k-7", Table.openCard.GetComponent<Image>().sprite.name);
            // Bo's DECL marks his slot 4 as declared.
            Server("DECL", "{\"si\":0,\"cutch\":\"0\",\"ps\":\"0\",\"bv\":\"10\"}");
            Assert.Equal("DECLARED", SeatText(4, "DropedView/Label"));
        }

        [Fact]
        public void P12_DropsOnlyWhenItIsTimeToPick()
        {
            Dealt();
            // Outside my turn, Drop opens no popup.
            Do("call CardManager OnButtonClick Drop");
            Assert.Equal(Vector3.zero, GameObject.Find("PlayingPopUpBg").transform.localScale);
            Turn("101", 2);
            Do("call CardManager OnButtonClick Drop", "call PlayingPopUp OnClickPopUpBtn Yes");
            Assert.Contains("client: req {\"en\":\"DRC\",\"data\":{}}", Sent);
            // The server's DRC for my seat sets my status to Drop, labels slot 0 DROPPED and shows
            // the drop view.
            Server("DRC", "{\"si\":2,\"dps\":\"20\"}");
            Assert.Equal(UserStatus.Drop, Status);
            Assert.Equal("DROPPED", SeatText(0, "DropedView/Label"));
            Assert.Equal(Vector3.one, PlayingUI.Inst.DropViewBg.transform.localScale);
        }

        [Fact]
        public void P13_LeavesTheTableAndHandsBackToTheNativeApp()
        {
            // Started with android set, so leaving the table calls into the native side
            // (closeUnity below).
            player = Start("rummy", android: true);
            Do("server " + TableJson(), "wait 0.5", "call PlayingUI OnClickBtnFrom BackBtn");
            Assert.Equal("Exit", PlayingPopUp.Inst.name);
            Do("call PlayingPopUp OnClickPopUpBtn Yes");
            Assert.Contains("client: req {\"en\":\"LT\",\"data\":{}}", Sent);
            // Cy, at seat 4 and slot 2, leaves: the slot empties and the player keeps running.
            Server("LT", "{\"leave\":1,\"si\":4,\"ap\":2,\"uid\":\"301\",\"flag\":\"\",\"tst\":\"\"}");
            Assert.Equal(SeatStatus.Empty, Table.playerList[2]._seatStatus);
            Assert.True(player.Running);
            // My own leave calls closeUnity and stops the player.
            Server("LT", "{\"leave\":1,\"si\":2,\"ap\":1,\"uid\":\"101\",\"flag\":\"\",\"tst\":\"\"}");
            Assert.Contains("callJavaMethod closeUnity", Printed);
            Assert.False(player.Running);
        }

        [Fact]
        public void P14_StandsUpSitsBackAndSwitchesTable()
        {
            Dealt();
            Do("call PlayingUI OnClickBtn Settings", "wait 0.5", "call Settings OnClickButton StandUp", "call PlayingPopUp OnClickPopUpBtn Yes");
            Assert.Contains("client: req {\"en\":\"STNDUP\",\"data\":{}}", Sent);
            // STNDUP for my seat sets my seat index to -1, and free slots offer SIT HERE.
            Server("STNDUP", "{\"si\":2}");
            Assert.Equal(-1, Me.UserSeatIndex);
            Assert.Equal("SIT HERE", SeatText(1, "DropedView/Label"));
            // The slots still run from seat 2, so slot 1 is seat 3 and sitting back there asks for
            // si 3.
            Do("call Player#Seat1 OnClickButtonAction");
            Assert.Contains("client: req {\"en\":\"JNBK\",\"data\":{\"si\":3}}", Sent);
            Server("JNBK", "{\"uid\":\"101\"}");
            Assert.False(Table.playerList[1].sitHere.activeSelf);

            // SWINF asks for the switch cost; its answer opens the SwitchTable popup.
            Do("call Settings OnClickButton SwitchTable");
            Assert.Contains("client: req {\"en\":\"SWINF\",\"data\":{}}", Sent);
            Server("SWINF", "{\"chips\":\"20\"}");
            Assert.Equal("SwitchTable", PlayingPopUp.Inst.name);
            Do("call PlayingPopUp OnClickPopUpBtn Yes");
            Assert.Contains("client: req {\"en\":\"SWTL\",\"data\":{}}", Sent);
            // The SWTL answer is a full table, here tb2, shown as #tb2; it is rebuilt with me at
            // seat 2 and no cards.
            Do("server " + TableJson(en: "SWTL").Replace("tb1", "tb2"), "wait 0.5");
            Assert.Equal("#tb2", Text(PlayingUI.Inst.TableID));
            Assert.Equal(2, Me.UserSeatIndex);
            Assert.Empty(Table.card_group_list);
        }

        [Fact]
        public void P15_UpdatesChipsCashAndPoints()
        {
            // Raise shows chips on every slot; P18 checks that Points hides them.
            StartVariant("Raise");
            Do("server " + TableJson(more: ",\"next\":\"20\",\"maxbv\":\"40\""), "wait 0.5");
            // Seat 0 is slot 4; the amount is shown with two decimals, 480.5 as 480.50.
            Server("UPC", "{\"si\":0,\"upc\":\"480.5\",\"reason\":\"Drop\",\"uid\":\"201\"}");
            Assert.Equal("480.50", SeatText(4, "UserChips"));
            // An update whose reason is Collect Boot Value leaves Cy's shown chips at 500.
            Server("UPC", "{\"si\":4,\"upc\":\"290\",\"reason\":\"Collect Boot Value\",\"uid\":\"301\"}");
            Assert.Equal("500", SeatText(2, "UserChips"));
            // UTC for my seat: upc 1500 shows as 1.5K, chips and totalCash go into my profile, and
            // the balance 12345 shows as 12.3K.
            Server("UTC", "{\"si\":2,\"chips\":\"780\",\"totalCash\":\"12345\",\"upc\":\"1500\"}");
            Assert.Equal("1.5K", SeatText(0, "UserChips"));
            Assert.Equal((780.0, 12345.0), (Me.Chips, Me.Rs));
            Assert.Equal("12.3K", Text(PlayingUI.Inst.UserAccount.transform.Find("BalanceInfo/totalBalance").gameObject));
            // A minus amount takes the unit its amount takes as a gain: -500 is not shown in thousands.
            Server("UTC", "{\"si\":4,\"chips\":\"0\",\"totalCash\":\"0\",\"upc\":\"-500\"}");
            Assert.Equal("-500", SeatText(2, "UserChips"));
        }

        [Fact]
        public void P16_ShowsTheResultBoardAndTheLastDeal()
        {
            Dealt();
            // A winner board: Asha at seat 2 declared and won 30; Bo at seat 0 lost 40 and asked
            // for a rematch; the last game's wild card was l-12-0.
            const string wd = "{\"tst\":\"winnerDeclared\",\"pv\":\"30\",\"win\":[\"2\"],\"wildCard\":\"l-12-0\",\"pi\":[" +
                "{\"uid\":\"101\",\"un\":\"Asha\",\"s\":\"declare\",\"ps\":0,\"wc\":\"30\",\"dps\":0,\"tdps\":0,\"tScore\":0,\"pts\":0,\"si\":2,\"pp\":\"2\",\"dCards\":{\"pure\":[[\"k-4-0\",\"k-5-0\",\"k-6-1\"]],\"seq\":[],\"set\":[],\"dwd\":[\"c-2-0\"]}}," +
                "{\"uid\":\"201\",\"un\":\"Bo\",\"s\":\"playing\",\"ps\":40,\"wc\":\"-40\",\"dps\":40,\"tdps\":40,\"tScore\":40,\"pts\":40,\"si\":0,\"pp\":\"1\",\"re_match\":true,\"dCards\":{\"pure\":[],\"seq\":[],\"set\":[],\"dwd\":[\"k-1-0\",\"k-2-0\"]}}]}";
            Server("WD", wd);
            Do("wait 10");
            var cells = WinningUi.Inst.UserCells;
            Assert.Equal(Vector3.one, WinningUi.Inst.transform.localScale);
            Assert.Equal(("Asha", "WON", "+30"), (Text(cells[0].UserName), Text(cells[0].Result), Text(cells[0].UserChips)));
            Assert.Equal(("Bo", "LOST", "-40"), (Text(cells[1].UserName), Text(cells[1].Result), Text(cells[1].UserChips)));
            // My row decides the Close button, though Bo's rematch row comes last: I chose none, so it is hidden.
            Assert.Equal(Vector3.zero, WinningUi.Inst.CloseBtn.transform.localScale);
            Assert.Equal("l-12", ((Image)Get(WinningUi.Inst, "LastGameJocker")).sprite.name);
            // Close scales the board to zero.
            Do("call WinningUi OnClickCloseBtn");
            Assert.Equal(Vector3.zero, WinningUi.Inst.transform.localScale);

            Do("call PlayingUI OnClickBtn Settings", "wait 0.5", "call Settings OnClickButton LastDeal");
            Assert.Contains("client: req {\"en\":\"LASTDEAL\",\"data\":{}}", Sent);
            // The same board sent as roundWinnerDeclared opens as the last deal, under the name
            // LastDeal.
            Server("LASTDEAL", wd.Replace("winnerDeclared", "roundWinnerDeclared"));
            Do("wait 0.5");
            Assert.Equal("LastDeal", WinningUi.Inst.name);
            Assert.Equal(Vector3.one, WinningUi.Inst.transform.localScale);
            // A board shows only its own players: one without Bo hides the row he had on the board before.
            Server("LASTDEAL", wd.Substring(0, wd.IndexOf(",{\"uid\":\"201\"")) + "]}");
            Assert.Equal(Vector3.zero, cells[1].transform.localScale);
        }

        [Fact]
        public void P17_PlaysTheTutorialAgainstTheScriptedBot()
        {
            player = Start("rummy");
            // The how-to-play button reloads into the tutorial, and then a table answer arrives.
            Do("call MainDashBoard OnClickHowToPlay", "wait 8", "server " + TableJson(), "wait 0.5");
            // The reload keeps the connection (one sign-up), and the answer to it does not replace the tutorial.
            Assert.Equal(1, Count("client: req {\"en\":\"SignUp\""));
            Assert.Equal(GameModeType.Tutorial, Get(Rummy.GameManager.Inst, "_gameMode"));
            Assert.Equal(new[] { "MTR_666", "MTR_999" }, Table.playerList.Select(p => Text(p.UserName)));
            // Sort first, then the closed deck gives f-7-0.
            Do("call CardManager OnButtonClick Short", "wait 1", "call CardController#closeCard OnPointerDown", "wait 2");
            Assert.Contains("f-7-0", Groups.SelectMany(g => g));
            Tap("l-10-0");
            // Discarding l-10-0 and waiting 12 s lets the bot play its turn; its discard, l-1,
            // tops the open deck.
            Do("call CardManager OnClickDiscardBtn", "wait 12");
            Assert.Equal("l-1", Table.openCard.GetComponent<Image>().sprite.name);
            // Picking that card, grouping c-7-1, l-7-0 and f-7-0, then finishing with c-1-0 and
            // declaring ends the tutorial with a win.
            Do("call CardController#openCard OnPointerDown", "wait 2");
            Tap("c-7-1");
            Tap("l-7-0");
            Tap("f-7-0");
            Do("call CardManager OnButtonClick Group", "wait 1");
            Tap("c-1-0");
            Do("call CardManager OnClickFinishBtn", "wait 17", "call CardManager OnButtonClick Declare", "wait 1");
            Assert.Equal("CONGRATULATION,YOU WON!", Text(GameTutoriall.Inst.GameTutorialInstruction.transform.GetChild(0).gameObject));
        }

        /// <summary>Starts with the player data's game_mode changed to this variant (and a friend's table when asked).</summary>
        void StartVariant(string mode, string friend = "\"play_with_friend\": \"No\"")
        {
            // The file name carries the mode and the length of the friend setting, so a table with
            // friends and one without get different files.
            string file = Path.Combine(Path.GetTempPath(), "rummy-" + mode + friend.Length + ".json");
            // Only the quoted "Point" value and the exact play_with_friend text are replaced; all
            // other data stays as in rummy.json.
            File.WriteAllText(file, File.ReadAllText("player/data/rummy.json").Replace("\"Point\"", "\"" + mode + "\"").Replace("\"play_with_friend\": \"No\"", friend));
            player = new global::Player(file, false);
        }

        [Theory]
        [InlineData("Point", TypeOfRummy.POINTS_RUMMY, "PointsBackCard")]
        [InlineData("Pool", TypeOfRummy.POOL_RUMMY, "PoolBackCard")]
        [InlineData("Deal", TypeOfRummy.DEALS_RUMMY, "DealBackCard")]
        [InlineData("Raise", TypeOfRummy.RAISE_RUMMY, "RaiseBackCard")]
        [InlineData("Classic", TypeOfRummy.CLASSIC, "ClassicBackCard")]
        public void P18_EachVariantHasItsHeaderAndLook(string mode, TypeOfRummy type, string cardBack)
        {
            StartVariant(mode);
            // Each mode sets its type of rummy and its card-back sprite.
            Assert.Equal(type, Get(GlobalClass.Inst, "typeOfRummy"));
            Assert.Equal(cardBack, ((Sprite)Get(GameModeManager.Inst, "CardBackImg")).name);
            // A round under way: the table is rebuilt from the whole message, round and deals included.
            Do("server " + TableJson("RoundTimerStarted", ",\"Timer\":5,\"round\":\"2\",\"tie\":false,\"newgame\":false,\"prize\":\"90\",\"next\":\"20\",\"maxbv\":\"40\""), "wait 0.5");
            string header = Text(PlayingUI.Inst.RummyTypeTxt);
            // Deal shows the round, 2, in its header; modes other than Classic and Deal show
            // Points Rummy.
            Assert.Equal(type == TypeOfRummy.CLASSIC ? "Classic Rummy" : type == TypeOfRummy.DEALS_RUMMY ? "Best of Deals - 2/" : "Points Rummy", header);
            // Chips on a seat are hidden only for Points.
            Assert.Equal(type == TypeOfRummy.POINTS_RUMMY ? Vector3.zero : Vector3.one, Table.playerList[0].UserChips.transform.localScale);
        }

        [Fact]
        public void P19_TheInTableMenuInformationReportSoundRefresh()
        {
            Dealt();
            Do("call PlayingUI OnClickBtn Settings", "wait 0.5");
            // The settings panel is in view once its anchored x is negative.
            Assert.True(Settings.Inst.GetComponent<RectTransform>().anchoredPosition.x < 0);
            Do("call Settings OnClickButton GameInformation");
            // GPTI fills the information panel, gid g1 included.
            Server("GPTI", "{\"move\":\"1\",\"extra\":\"2\",\"max_extra\":\"3\",\"table_name\":\"Points Rummy\",\"gid\":\"g1\",\"game_type\":\"Points\",\"point_value\":\"0.5\",\"variant\":\"Points\",\"decks\":\"2\"}");
            Assert.Equal(Vector3.one, GameInformation.Inst.transform.localScale);
            Assert.Equal("g1", Text(((GameObject)Get(GameInformation.Inst, "GameId")).transform.Find("inputfield").gameObject));

            Do("call Settings OnClickButton ReportAProblem");
            Server("RPD", "{\"table_name\":\"Points Rummy\",\"gid\":\"g1\",\"category\":[\"Cards\",\"Payment\"]}");
            // Submitting with no category picked shows an error and sends no RAP.
            Do("call ReportAProlem OnClickButton Submit");
            Assert.Equal(Vector3.one, ErrorMessage.Inst.transform.localScale);
            Assert.DoesNotContain("RAP", Sent);
            // The pick alone hides the prompt.
            Do("call Dropdown#IssueCategoryDropdown set_value 1");
            Assert.Equal(Vector3.zero, ReportAProlem.Inst.SelectIssueTxt.transform.localScale);
            // With category 1, Cards, and a comment typed, RAP carries both.
            Do("type CommentsInputField Cards missing", "call ReportAProlem OnClickButton Submit");
            Assert.Contains("client: req {\"en\":\"RAP\",\"data\":{\"category\":\"Cards\",\"msg\":\"Cards missing\"}}", Sent);

            Do("call Settings OnClickButton GameSetting");
            Assert.Contains("client: req {\"en\":\"GS\",\"data\":{}}", Sent);
            // GS with snd 0 turns the sound check off and shows the settings panel.
            Server("GS", "{\"snd\":0,\"vib\":1}");
            Assert.Equal(0, RummySoundManager.Inst.SoundOnOffCheck);
            Assert.Equal(Vector3.one, GameObject.Find("GameSettingsSoundBg").transform.localScale);

            Do("call Settings OnClickButton RefreshGameTable");
            Assert.Contains("client: req {\"en\":\"REFRESH\",\"data\":{}}", Sent);
            // REFRESH with sort true rebuilds the hand as a single group.
            Server("REFRESH", "{\"sort\":true}");
            Assert.Single(Table.card_group_list);
        }

        [Fact]
        public void P20_InvitesFriendsAndAnswersAnInvitation()
        {
            StartVariant("Point", "\"play_with_friend\": \"Yes\"");
            Do("server " + TableJson(more: ",\"private\":1,\"creator\":\"101\""), "wait 0.5");
            Assert.Equal(1, Count("client: req {\"en\":\"GBL\""));
            Assert.Equal(Vector3.one, Table.playerList[1].InviteBtn.transform.localScale);
            Assert.Equal(Vector3.zero, Table.playerList[2].InviteBtn.transform.localScale);
            Do("call PlayingUI OnClickBtn Invite");
            Assert.Contains("client: req {\"en\":\"GBL\",\"data\":{}}", Sent);
            Server("GBL", "{\"ult\":\"FB\",\"list\":[{\"_id\":\"f1\",\"un\":\"Ravi\",\"pp\":\"3\"}]}");
            // Inviting everyone sends SINV; accepting the incoming invitation answers ACINV with
            // its id.
            Do("call InviteFriend SendInvitationtoAll");
            Assert.Contains("client: req {\"en\":\"SINV\"", Sent);
            Server("SINV", "{\"_id\":\"inv1\",\"sName\":\"Ravi\",\"pp\":\"3\",\"gt\":\"Points\",\"ms\":6,\"bv\":\"10\"}");
            Do("call AcceptOrReject AcceptInvitation");
            Assert.Contains("client: req {\"en\":\"ACINV\",\"data\":{\"_id\":\"inv1\"}}", Sent);
        }

        [Fact]
        public void P21_PreloaderSoundsAndAvatars()
        {
            player = Start("rummy");
            // The preloader is hidden at start.
            Assert.Equal(Vector3.zero, PreLoader.Inst.Preloader.transform.localScale);
            Do("server " + TableJson(), "wait 0.5");
            // Slot 0 is my seat 2, whose pp "2" names the avatar sprite.
            Assert.Equal("2", Table.playerList[0].UserProfile.sprite.name);
            Turn("101", 2);
            // My turn plays the users-turn clip.
            Assert.Contains("OnUsers_Turn", Printed);
            Assert.Equal(RummySoundManager.Inst.Users_TurnClip, RummySoundManager.Inst.asUsers_TurnSource.clip);
            // Leaving my seat, when not started as on Android, keeps the app running and shows the
            // preloader with Please Wait..
            Server("LT", "{\"leave\":1,\"si\":2,\"ap\":2,\"uid\":\"101\",\"flag\":\"\",\"tst\":\"\"}");
            Assert.Equal(Vector3.one, PreLoader.Inst.Preloader.transform.localScale);
            Assert.Equal("Please Wait..", PreLoader.Inst.PreLoader_Text.text);
        }

        // ---- the rules the client computes (notes section 8; wild number 9) ---------------------------------

        /// <summary>"k3 l4' j c9": type and number, ' for the second deck; every 9 is the wild card.</summary>
        static List<CardController> Cards(string group) => group.Split(' ').Select(c =>
        {
            var card = new GameObject(c).AddComponent<CardController>();
            card.type = c.Substring(0, 1);
            // j and j' get number 0; for any other card, the text after the type letter, with the
            // ' trimmed, is the number.
            card.number = c == "j" || c == "j'" ? 0 : int.Parse(c.Substring(1).TrimEnd('\''));
            card.deck = c.EndsWith("'") ? 1 : 0;
            card.name = card.type + "-" + card.number + "-" + card.deck;
            // Every 9 that is not a j card is wild, since 9 is the wild number in these rules.
            card.wildorNot = card.type != "j" && card.number == 9;
            return card;
        }).ToList();

        /// <summary>
        /// The expected points here count 2–8 and 10 at face value, count 1, 11, 12 and 13 as 10,
        /// and count wild 9s and j cards as 0. For example, k13 k1 k2 gives 10 + 10 + 2 = 22, and
        /// k3 k7 c9 j gives 3 + 7 = 10.
        /// </summary>
        [Theory]
        [InlineData("k3 k4 k5", true, true, false, 12)]
        [InlineData("k12 k13 k1", true, true, false, 30)]
        [InlineData("k13 k1 k2", false, false, false, 22)]
        [InlineData("k5 k5' k6", false, false, false, 16)]
        [InlineData("k8 k9 k10", true, true, false, 18)]
        [InlineData("k3 j k5", false, true, false, 8)]
        [InlineData("k3 k7 c9 j", false, false, false, 10)]
        [InlineData("k12 k1 j", false, true, false, 20)]
        [InlineData("j c9 j'", false, true, false, 0)]
        [InlineData("k3 l4 j", false, false, false, 7)]
        [InlineData("k3 l4 f5", false, false, false, 12)]
        [InlineData("k7 l7 c7", false, false, true, 21)]
        [InlineData("k7 l7 j", false, false, true, 14)]
        [InlineData("k7 k7' l7", false, false, false, 21)]
        [InlineData("k7 l7 c7 f7 j", false, false, false, 28)]
        public void R1_PureImpureSetAndPoints(string group, bool pure, bool impure, bool set, int points)
        {
            player = Start("rummy");
            var cards = Cards(group);
            // All four checks run on the same list and are compared as one tuple, so a row fails
            // as a whole.
            Assert.Equal(((object)pure, (object)impure, (object)set, (object)points), (Call(CardManager.Inst, "CheckPureSequence", cards), Call(CardManager.Inst, "CheckImpureSequence", cards),
                Call(CardManager.Inst, "CheckSet", cards), Call(CardManager.Inst, "GroupPoint", cards)));
        }

        /// <summary>Lays the dealt cards out in these groups (card names).</summary>
        static void Arrange(params string[][] groups) =>
            Table.card_group_list = groups.Select(g => g.Select(Card).ToList()).ToList();

        [Fact]
        public void R2_TheHandScoreCountsGroupsAlikeWithAndWithoutHintsAndIsCappedAt80()
        {
            Dealt();
            Arrange(new[] { "k-3-0", "k-4-0", "k-5-0" }, new[] { "l-2-0", "l-3-0" }, new[] { "c-4-1", "f-6-0" },
                new[] { "c-2-0", "f-3-0", "k-2-1" }, new[] { "l-6-0", "k-6-1", "j-1-0" });
            // 12 + 5 + 10 + 7 + 12 = 46: without a second sequence, no group is cut.
            Call(CardManager.Inst, "ShowTotalScore");
            Assert.Equal("46", Text(PlayingUI.Inst.YourScore));
            // The hint-box path, called with 60, yields the same 46.
            Call(CardManager.Inst, "SetGroupButtonBox", 60f);
            Assert.Equal("46", Text(PlayingUI.Inst.YourScore));

            // Twelve cards counting 10 each plus f-8-0 sum to 128, shown capped at 80.
            Dealt("[\"k-13-0\",\"l-13-0\",\"c-12-0\",\"f-12-1\",\"k-11-0\",\"l-1-0\",\"c-10-0\",\"f-8-0\",\"k-1-1\",\"l-11-0\",\"c-13-1\",\"f-10-0\",\"k-12-1\"]");
            Assert.Equal("80", Text(PlayingUI.Inst.YourScore));
        }

        [Fact]
        public void R3_GroupsAreOrderedPureImpureSetThenTheRest()
        {
            Dealt();
            // Each key is the group's class times 10 plus its index: pure 1, impure 2, set 3,
            // other 4. So the pair at index 0 gives 40, and the set at index 3 gives 33.
            var keys = new[] { "l-2-0 l-3-0", "k-3-0 k-4-0 k-5-0", "l-2-0 l-3-0 j-1-0", "k-2-1 l-2-0 c-2-0", "f-3-0 l-6-0 c-4-1" }
                .Select((g, i) => (int)Call(Table, "ReturnCardtype", g.Split(' ').Select(Card).ToList(), i));
            Assert.Equal(new[] { 40, 11, 22, 33, 44 }, keys);
        }

        [Fact]
        public void R4_SortSplitsBySuitAscendingLargestFirst()
        {
            Dealt();
            // Cards split by type, each group ascending, the largest first: k's five, l's three,
            // then f and c with two each, and the j card last.
            Call(CardManager.Inst, "NewSetCardTypeWise");
            Call(Table, "CardArrangement");
            Assert.Equal(new[] { "k-2-1 k-3-0 k-4-0 k-5-0 k-6-1", "l-2-0 l-3-0 l-6-0", "f-3-0 f-6-0", "c-2-0 c-4-1", "j-1-0" },
                Groups.Select(g => string.Join(" ", g)));
        }

        [Fact]
        public void R5_GroupingPutsTheSelectionFirstAndPoolsTheSingles()
        {
            Dealt();
            Arrange(new[] { "k-3-0", "l-2-0", "c-4-1" }, new[] { "l-3-0" }, new[] { "f-6-0", "k-6-1" }, new[] { "c-2-0" },
                new[] { "f-3-0", "k-2-1", "l-6-0", "k-4-0", "k-5-0", "j-1-0" });
            // k-6-1 is selected before c-4-1; the new first group holds them as c-4-1, k-6-1.
            SetField(RummyGS.Inst, "SelectedCard", new List<CardController> { Card("k-6-1"), Card("c-4-1") });
            Call(CardManager.Inst, "SetCardGroup");
            // The selection leads, groups keeping two or more cards stay in order, and the
            // one-card leftovers l-3-0, f-6-0 and c-2-0 are pooled into a last group.
            Assert.Equal(new[] { "c-4-1 k-6-1", "k-3-0 l-2-0", "f-3-0 k-2-1 l-6-0 k-4-0 k-5-0 j-1-0", "l-3-0 f-6-0 c-2-0" },
                Groups.Select(g => string.Join(" ", g)));
        }

        [Fact]
        public void R6_ADroppedCardGoesOneBeforeATargetOnItsRightAndJustAfterOneOnItsLeft()
        {
            Dealt();
            Arrange(new[] { "k-3-0", "k-4-0", "k-5-0" }, new[] { "l-2-0", "l-3-0", "c-4-1", "f-6-0", "c-2-0", "f-3-0", "k-2-1", "l-6-0", "k-6-1", "j-1-0" });
            // CardArrangement lays the cards out, and the wait comes before their positions are
            // read.
            Call(Table, "CardArrangement");
            Do("wait 0.5");
            var joker = Card("j-1-0").GetComponent<RectTransform>();
            // Placed 0.1 left of k-5-0's centre, the joker is put before k-4-0, one place ahead of
            // its target.
            joker.position = Card("k-5-0").transform.position + new Vector3(-0.1f, 0f, 0f);
            Call(CardManager.Inst, "RemoveFromListAndAddIndex", Card("k-5-0").GetComponent<RectTransform>(), joker);
            Assert.Equal(new[] { "k-3-0", "j-1-0", "k-4-0", "k-5-0" }, Groups[0]);
            joker.position = Card("k-4-0").transform.position + new Vector3(0.1f, 0f, 0f);
            // Placed 0.1 right of k-4-0's centre, it goes just after k-4-0.
            Call(CardManager.Inst, "RemoveFromListAndAddIndex", Card("k-4-0").GetComponent<RectTransform>(), joker);
            Assert.Equal(new[] { "k-3-0", "k-4-0", "j-1-0", "k-5-0" }, Groups[0]);
        }

        [Fact]
        public void R7_TheDeclareListsSortEachGroupIntoPureSeqSetOrDwd()
        {
            Dealt();
            Arrange(new[] { "k-3-0", "k-4-0", "k-5-0" }, new[] { "l-2-0", "l-3-0", "j-1-0" }, new[] { "c-2-0", "f-3-0", "k-2-1" },
                new[] { "k-6-1", "l-6-0", "f-6-0" }, new[] { "c-4-1" });
            // c-2-0, f-3-0, k-2-1 is neither a sequence nor a set, so its cards join c-4-1 in the
            // flat dwd list, in group order.
            Assert.Equal("{\"en\":\"DECL\",\"data\":{\"dCards\":{\"pure\":[[\"k-3-0\",\"k-4-0\",\"k-5-0\"]],\"seq\":[[\"l-2-0\",\"l-3-0\",\"j-1-0\"]]," +
                "\"set\":[[\"k-6-1\",\"l-6-0\",\"f-6-0\"]],\"dwd\":[\"c-2-0\",\"f-3-0\",\"k-2-1\",\"c-4-1\"]}}}", Call(CardManager.Inst, "SetDeclareList").ToString());
        }

        [Fact]
        public void R8_SlotKHoldsServerSeatMySeatPlusKModTheSlotCount()
        {
            Seated();
            // With my seat 2, slot k holds seat (2 + k) mod 6: 2, 3, 4, 5, 0, 1.
            Assert.Equal(new[] { 2, 3, 4, 5, 0, 1 }, Table.playerList.Select(p => p.playerSitedWithIndex));
            // Seat 5 lands in slot (5 − 2) mod 6 = 3.
            Server("JT", SeatJson(5, "501", "Ed"));
            Assert.Equal("Ed", SeatText(3, "UserName"));
        }
    }
}
