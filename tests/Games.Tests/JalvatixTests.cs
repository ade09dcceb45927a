/*
 * Drives the Jalvatix client end to end through the PlayerTest harness. Start loads the game and
 * Do feeds it commands, in which single quotes stand for double quotes and "server {...}" commands
 * inject socket messages; the client's own requests appear in Printed as "client: request" lines.
 * First and Second bring a match to the point where input counts, as the first player or as the
 * second with the board turned, and most J tests begin from one of them. The helpers find towers
 * by name among active objects, turn world points into screen pixels for mouse commands, and count
 * printed lines. xUnit builds a new instance for each test, so the constructor runs before every
 * test and drops the static event handlers the previous one left behind.
 */
using System;
using System.Linq;
using System.Reflection;
using Jalvatix;
using StandIn;
using UnityEngine;
using Xunit;
using Socket = Jalvatix.Socket.SocketConnection;

namespace Games.Tests
{
    /// <summary>Jalvatix from the start (player data jalvatix.json: Asha). The server and the opponent, Bob, are
    /// typed. Board (player/Scenes/Jalvatix.cs): Tower1, Tower2 own, Tower3 enemy, Tower4, Tower5 unclaimed, an
    /// obstacle between Tower4 and Tower5; the second player sees it turned (Tower3 own, Tower1 and Tower2 enemy).</summary>
    public class JalvatixTests : PlayerTest
    {
        /// <summary>
        /// The harness player of the current test. Each Start replaces it, so in a test that starts
        /// twice the helpers act only on the newer instance from then on.
        /// </summary>
        global::Player player;

        /// <summary>Engine.Reset forgets the objects of the test before without destroying them: their handlers of
        /// the game's static events go with them.</summary>
        public JalvatixTests()
        {
            // Sets every non-public static field of a delegate type on the socket connection and
            // the game manager to null. Public statics and statics of other types keep their
            // values.
            foreach (var type in new[] { typeof(Socket), typeof(Jalvatix.GameManager) })
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
        }

        /// <summary>
        /// Each line goes to the harness as one command after every ' becomes ", so messages can be
        /// written inside C# strings without escapes. A literal single quote can't be sent this
        /// way.
        /// </summary>
        void Do(params string[] lines) { foreach (var line in lines) player.Command(line.Replace('\'', '"')); }

        /// <summary>
        /// The first player's sign-up reply. The empty second_user means no opponent yet, which J3
        /// shows leads to the waiting screen and a level_data request.
        /// </summary>
        const string FirstSignUp = "server {'event_name':'signup','jsonData':{'msg':{'username':'Asha','second_user':''}}}";
        /// <summary>
        /// Announces the opponent by name. J4 shows that the same message carrying the own name is
        /// ignored.
        /// </summary>
        const string Opponent = "server {'event_name':'second_username','another_user':'Bob'}";
        const string GameStart = "server {'event_name':'game_start'}";

        /// <summary>
        /// The doubled braces are interpolation escapes. level_status gives the second player the
        /// towers' health: own and enemy towers take the first value, and Tower4 and Tower5 their
        /// own, as J3 asserts with 20, 33 and 18.
        /// </summary>
        static string SecondSignUp(int health, int t4, int t5) =>
            $"server {{'event_name':'signup','jsonData':{{'msg':{{'username':'Asha','second_user':'Bob','level_status':{{'level_name':0,'playerTowerHealth':{health},'Tower4':{t4},'Tower5':{t5}}}}}}}}}";

        /// <summary>
        /// Builds an incoming attack or cut relay. ev is the event name and key the object under
        /// jsonData; user decides whether the client treats the message as its own echo or as the
        /// opponent's move.
        /// </summary>
        static string Relay(string ev, string key, string user, string from, string to) =>
            $"server {{'event_name':'{ev}','jsonData':{{'{key}':{{'username':'{user}','attacking_tower':'{from}','attacked_tower':'{to}'}}}}}}";

        static string Attack(string user, string from, string to) => Relay("attackInfo", "attack", user, from, to);
        static string Cut(string user, string from, string to) => Relay("lineCutInfo", "linecut", user, from, to);

        /// <summary>
        /// An incoming soldier spawn relay, naming the spawning tower and its target.
        /// </summary>
        static string Spawn(string user, string from, string to) =>
            $"server {{'event_name':'spawnSoldier','jsonData':{{'spawnSoldierclass':{{'username':'{user}','towerName':'{from}','tagetTower':'{to}'}}}}}}";

        /// <summary>The first player, Bob joined and the countdown over.</summary>
        void First()
        {
            player = Start("jalvatix");
            // The 3.1 s wait lets the three-second countdown that game_start begins run out; J5
            // shows that input is ignored before then.
            Do(FirstSignUp, Opponent, GameStart, "wait 3.1");
        }

        /// <summary>The second player (board turned), the countdown over.</summary>
        void Second(int health, int t4, int t5)
        {
            player = Start("jalvatix");
            // No opponent message is needed here, because the second player's sign-up reply
            // already names the opponent.
            Do(SecondSignUp(health, t4, t5), GameStart, "wait 3.1");
        }

        /// <summary>
        /// First throws if nothing matches, so a lookup also asserts that the object exists and is
        /// active in the hierarchy.
        /// </summary>
        static GameObject Obj(string name) => Runtime.Objects.First(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// Unlike Obj, this also finds inactive objects, which the asserts about hidden screens
        /// need.
        /// </summary>
        static GameObject Named(string name) => Runtime.Objects.First(g => g.name == name);
        static Tower T(string name) => Obj(name).GetComponent<Tower>();
        static int Health(string name) => T(name).GetTowerHealth();
        /// <summary>
        /// The text of the tower's lifeDisplayPrefab child. It can differ from Health: J13 shows an
        /// empty string for a tower at 65.
        /// </summary>
        static string Shown(string tower) => global::Player.TextOf(T(tower).transform.Find("lifeDisplayPrefab").gameObject);
        static string Sprite(string tower) => T(tower).transform.Find("spriteRenderer").GetComponent<SpriteRenderer>().sprite.name;
        static Jalvatix.GameManager Manager => Jalvatix.GameManager.gameManagerInstanance;

        /// <summary>The screen pixel of a world point (10 world units from bottom to top of 1920 pixels).</summary>
        static string Px(Vector3 p) => $"{540 + 192 * p.x} {960 + 192 * p.y}";
        /// <summary>
        /// Through Px, Tower3 of the turned board at (0, −3.5) lands on pixel 540 288: x is 540 +
        /// 192·0 and y is 960 − 192·3.5.
        /// </summary>
        static string At(string tower) => Px(T(tower).transform.position);

        /// <summary>Press on a tower, drag to a tower or a point, release.</summary>
        void Drag(string from, string to) => Do("mouse down " + At(from), "mouse move " + to, "mouse up " + to);
        /// <summary>
        /// The drag ends on the target tower's pixel. Whether the line is kept is left to the game,
        /// as J6 tests.
        /// </summary>
        void Line(string from, string to) => Drag(from, At(to));

        /// <summary>
        /// Counts every output line so far that contains text, so earlier output counts too unless
        /// the test cleared Output first.
        /// </summary>
        int Count(string text) => Printed.Split('\n').Count(l => l.Contains(text));

        /// <summary>
        /// Builds an expected request line. The harness prints each client request behind this
        /// prefix.
        /// </summary>
        static string Sent(string json) => "client: request " + json.Replace('\'', '"');

        // ---- the jobs ----------------------------------------------------------------------------------------

        [Fact]
        public void J1_ConnectsAndSignsUpWithThePlayerDataName()
        {
            // Starting alone is enough for the client to connect and sign up with the name from
            // the player data.
            player = Start("jalvatix");
            Assert.Equal(1, Count(Sent("{'event_name':'signup','username':'Asha'}")));
            Assert.True(Obj("AppStartScreen").activeSelf);
            // The username stays empty until the server's reply arrives.
            Assert.True(string.IsNullOrEmpty(Manager.GetUsername()));
        }

        [Fact]
        public void J2_TheSendButtonSignsUpWithTheTypedNameAndIgnoresABlankOne()
        {
            player = Start("jalvatix");
            // The request must still carry the first name typed; the later all-blank entry is not
            // taken.
            Do("type NameInput Ravi", "type NameInput    ", "call AppStart OnSendBtnClick");
            Assert.Contains(Sent("{'event_name':'signup','username':'Ravi'}"), Printed);

            player = Start("jalvatix");
            // Output is cleared so the sign-up sent on connect doesn't count. A blank name then
            // sends no request at all.
            Output.GetStringBuilder().Clear();
            Do("type NameInput  ", "call AppStart OnSendBtnClick");
            Assert.DoesNotContain("client:", Printed);
        }

        [Fact]
        public void J3_TheSignUpReplySetsUpTheMatchForTheFirstAndTheSecondPlayer()
        {
            player = Start("jalvatix");
            // The first player picks its own tower health. Tower1 and Tower3 start equal, and the
            // value falls between 10 and 29.
            Do(FirstSignUp, "wait 1");
            int own = Health("Tower1");
            Assert.InRange(own, 10, 29);
            Assert.Equal(own, Health("Tower3"));
            // level_data reports the chosen values, read back here from the towers' health.
            Assert.Contains(Sent($"{{'event_name':'level_data','username':'Asha','level_name':0,'playerTowerHealth':{own},'Tower4':{Health("Tower4")},'Tower5':{Health("Tower5")}}}"), Printed);
            // For an own tower, the shown text is its health.
            Assert.Equal(own.ToString(), Shown("Tower2"));
            Assert.False(Named("AppStartScreen").activeSelf);
            Assert.True(Obj("WaitingScreen").activeSelf);
            Assert.Equal("Asha", global::Player.TextOf(Obj("playerName")));

            player = Start("jalvatix");
            Output.GetStringBuilder().Clear();
            // The second player's board is turned: its own tower is Tower3, placed at (0, −3.5),
            // and Tower1 and Tower2 become enemy towers. Health comes from level_status, with own
            // and enemy towers both at 20.
            Do(SecondSignUp(20, 33, 18), "wait 1");
            Assert.Equal(("Tower", "EnemyTower", "EnemyTower"), (Obj("Tower3").tag, Obj("Tower1").tag, Obj("Tower2").tag));
            Assert.True(Obj("Tower3").transform.position == new Vector3(0f, -3.5f, 0f));
            Assert.Equal((20, 20, 33, 18), (Health("Tower3"), Health("Tower1"), Health("Tower4"), Health("Tower5")));
            Assert.Equal("Bob", global::Player.TextOf(Obj("opponentName")));
            Assert.True(Obj("GameStartText").activeSelf);
            // Only the first player sends level_data.
            Assert.DoesNotContain("level_data", Printed);
        }

        [Fact]
        public void J4_TheOpponentJoinsAndAnEchoOfTheOwnNameIsIgnored()
        {
            player = Start("jalvatix");
            Do(FirstSignUp, "server {'event_name':'second_username','another_user':'Asha'}", "wait 1");
            // The echo of the own name leaves the second user empty and the waiting screen up.
            Assert.Equal("", Manager.GetSecondUser());
            Assert.True(Obj("WaitingScreen").activeSelf);
            // The real opponent's arrival shows its name and the countdown text, fires Move_Left
            // on the in-game UI and hides the waiting screen.
            Do(Opponent);
            Assert.Equal("Bob", global::Player.TextOf(Obj("opponentName")));
            Assert.True(Obj("GameStartText").activeSelf);
            Assert.Contains("Move_Left", Obj("InGameUI").GetComponent<Animator>().triggers);
            Assert.False(Named("WaitingScreen").activeSelf);
        }

        [Fact]
        public void J5_TheCountdownStartsTheGameAndOnlyThenTakesInput()
        {
            player = Start("jalvatix");
            // game_start begins the countdown text at 3 seconds.
            Do(FirstSignUp, Opponent, GameStart);
            Assert.Equal("Game begin's in 3", global::Player.TextOf(Obj("GameStartText")));
            // A line drawn during the countdown sends no attackInfo.
            Line("Tower1", "Tower4");
            Assert.DoesNotContain("attackInfo", Printed);
            Do("wait 3");
            Assert.False(Named("GameStartText").activeSelf);
            Assert.True(Manager.GetGameStart());
            // Three seconds later the game has started, and the same drag sends its attack.
            Line("Tower1", "Tower4");
            Assert.Contains("attackInfo", Printed);
        }

        [Fact]
        public void J6_ALineIsKeptOnAValidTargetOnlyAndUpToTheAttackLimit()
        {
            First();
            Line("Tower1", "Tower4");
            Line("Tower1", "Tower4");          // the same target again
            Line("Tower1", "Tower1");          // back onto itself
            Line("Tower3", "Tower4");          // a press on the enemy's tower
            Line("Tower1", "Tower2");
            Line("Tower1", "Tower5");          // past the limit of 2
            // (0.3, 1.5) becomes pixel 597.6 1248. The move is given twice before the indicator's
            // colour is read.
            string blocked = Px(new Vector3(0.3f, 1.5f));   // the obstacle is on the way
            Do("mouse down " + At("Tower2"), "mouse move " + blocked, "mouse move " + blocked);
            // The newest line clone is the one being dragged. Its indicator is red while the
            // pointer is over the obstacle.
            var indicator = Runtime.Objects.Last(g => g.name == "Line(Clone)").transform.Find("Indicator");
            Assert.Equal(Color.red, indicator.GetComponent<SpriteRenderer>().color);
            Do("mouse up " + blocked);
            Line("Tower2", "Tower3");          // past the obstacle to the enemy
            // A drop on empty ground keeps no line.
            Drag("Tower2", Px(new Vector3(0.5f, -2f)));     // empty ground
            Do("wait 0.1");

            // Only the two kept lines sent attackInfo, in the order they were drawn. The client's
            // request uses the keys AttackingTower and AttackedTower.
            Assert.Equal(new[] { Sent("{'event_name':'attackInfo','username':'Asha','AttackingTower':'Tower1','AttackedTower':'Tower4'}"),
                Sent("{'event_name':'attackInfo','username':'Asha','AttackingTower':'Tower1','AttackedTower':'Tower2'}") },
                Printed.Split('\n').Where(l => l.Contains("attackInfo")));
            Assert.Equal(new[] { "Tower4", "Tower2" }, T("Tower1").GetAttackedTowersList().Select(t => t.name));
            Assert.Equal(2, T("Tower1").GetNumberOfAttacksUsed());
            // None of Tower2's three tries left a line.
            Assert.Empty(T("Tower2").GetInUseLines());
            var line = T("Tower1").GetInUseLines()[0].GetComponent<LineRenderer>();
            // A kept line runs from one tower's door position to the other's.
            Assert.Equal((T("Tower1").GetDoorPositionV3(), T("Tower4").GetDoorPositionV3()), (line.GetPosition(0), line.GetPosition(1)));
        }

        [Fact]
        public void J7_ASwipeAcrossOwnLinesCutsThem()
        {
            First();
            Line("Tower1", "Tower4");
            Line("Tower2", "Tower5");
            // The swipe at height −2 from x −1.5 to x 1.5 crosses both lines. Each sends
            // lineCutInfo and loses its clone.
            Do("mouse down " + Px(new Vector3(0f, -2f)), "mouse move " + Px(new Vector3(-1.5f, -2f)),
                "mouse move " + Px(new Vector3(1.5f, -2f)), "mouse up " + Px(new Vector3(1.5f, -2f)), "wait 0.1");
            Assert.Contains(Sent("{'event_name':'lineCutInfo','username':'Asha','AttackingTower':'Tower1','AttackedTower':'Tower4'}"), Printed);
            Assert.Contains(Sent("{'event_name':'lineCutInfo','username':'Asha','AttackingTower':'Tower2','AttackedTower':'Tower5'}"), Printed);
            Assert.Empty(T("Tower1").GetAttackedTowersList());
            Assert.Empty(T("Tower2").GetInUseLines());
            Assert.DoesNotContain(Runtime.Objects, g => g.name == "Line(Clone)");
        }

        [Fact]
        public void J8_TheOpponentsLinesAppearAndTheOwnEchoIsSkipped()
        {
            First();
            Line("Tower1", "Tower3");
            // The own attack echo is skipped, so Tower1 keeps one line. The opponent's two attacks
            // draw EnemyLine clones on Tower3, in the order they arrive.
            Do(Attack("Asha", "Tower1", "Tower3"), Attack("Bob", "Tower3", "Tower4"), Attack("Bob", "Tower3", "Tower1"), "wait 0.1");
            var lines = T("Tower3").GetInUseLines();
            Assert.Equal(2, lines.Count);
            Assert.All(lines, l => Assert.Equal("EnemyLine(Clone)", l.name));
            Assert.Equal(new[] { "Tower4", "Tower1" }, T("Tower3").GetAttackedTowersList().Select(t => t.name));
            Assert.Single(T("Tower1").GetInUseLines());
            // Tower1 and Tower3 attack each other: both lines end half way.
            Assert.Equal(new Vector3(-0.75f, 0f, 0f), lines[1].GetComponent<LineRenderer>().GetPosition(1));
            Assert.Equal(new Vector3(-0.75f, 0f, 0f), T("Tower1").GetInUseLines()[0].GetComponent<LineRenderer>().GetPosition(1));
        }

        [Fact]
        public void J9_TheOpponentsCutLineGoesAndTheOwnEchoIsSkipped()
        {
            First();
            Line("Tower1", "Tower4");
            // The opponent draws two lines, then both players' cut echoes arrive. The own echo is
            // skipped, so Tower1 keeps its line; the opponent's echo removes Tower3's line to
            // Tower4.
            Do(Attack("Bob", "Tower3", "Tower4"), Attack("Bob", "Tower3", "Tower5"), Cut("Asha", "Tower1", "Tower4"), Cut("Bob", "Tower3", "Tower4"), "wait 0.1");
            Assert.Equal(new[] { "Tower5" }, T("Tower3").GetAttackedTowersList().Select(t => t.name));
            Assert.Single(T("Tower3").GetInUseLines());
            Assert.Single(T("Tower1").GetInUseLines());
        }

        [Fact]
        public void J10_TheTimerRequestsSoldiersAndTheEchoBringsThemOut()
        {
            First();
            Line("Tower1", "Tower4");
            Line("Tower1", "Tower5");
            // Output is cleared so only the timer's requests count.
            Output.GetStringBuilder().Clear();
            // Within 0.7 s each line's timer asks the server once for a soldier, and no soldier
            // appears before the echo.
            Do("wait 0.7");
            Assert.Equal(1, Count(Sent("{'event_name':'spawnSoldier','username':'Asha','towerName':'Tower1','targetTower':'Tower4'}")));
            Assert.Equal(1, Count(Sent("{'event_name':'spawnSoldier','username':'Asha','towerName':'Tower1','targetTower':'Tower5'}")));
            Assert.DoesNotContain(Runtime.Objects, g => g.activeInHierarchy && g.name.Contains("Soldier(Clone)"));

            // The echoes for the own user spawn PlayerSoldier clones. Only one EnemySoldier clone
            // results from the two echoes that name Tower3.
            Do(Spawn("Asha", "Tower1", "Tower4"), Spawn("Asha", "Tower1", "Tower5"), Spawn("Bob", "Tower3", "Tower4"), Spawn("Carl", "Tower3", "Tower5"));
            var mine = Runtime.Objects.Where(g => g.activeInHierarchy && g.name == "PlayerSoldier(Clone)").ToList();
            var theirs = Runtime.Objects.Where(g => g.activeInHierarchy && g.name == "EnemySoldier(Clone)").ToList();
            Assert.Equal(2, mine.Count);
            Assert.Single(theirs);
            Assert.Equal(T("Tower4"), mine[0].GetComponent<MoveBoximon>().GetTargetTower().GetComponent<Tower>());
            // Soldiers start within 0.2 of their tower's door. Heading for Tower4, a soldier's
            // right axis points up.
            Assert.True(Vector3.Distance(T("Tower1").GetDoorPositionV3(), mine[0].transform.position) < 0.2f);
            Assert.True(mine[0].transform.right == Vector3.up);
            Assert.True(Vector3.Distance(T("Tower3").GetDoorPositionV3(), theirs[0].transform.position) < 0.2f);
        }

        [Fact]
        public void J11_SoldiersHealHurtAndTakeTowersAndMeetOpposingSoldiers()
        {
            // Second player, with the own Tower3 at 30 and Tower4 and Tower5 at health 1.
            Second(30, 1, 1);
            Line("Tower3", "Tower4");
            Line("Tower3", "Tower5");
            Line("Tower3", "Tower1");
            // Draws the opponent's lines, which the spawn echoes below follow.
            Do(Attack("Bob", "Tower1", "Tower2"), Attack("Bob", "Tower1", "Tower3"));
            Do(Spawn("Asha", "Tower3", "Tower4"), Spawn("Asha", "Tower3", "Tower5"), Spawn("Asha", "Tower3", "Tower4"), Spawn("Asha", "Tower3", "Tower5"),
                Spawn("Bob", "Tower1", "Tower2"), Spawn("Asha", "Tower3", "Tower1"), Spawn("Bob", "Tower1", "Tower3"), "wait 2.5");
            // Two soldiers each reached Tower4 and Tower5. Both towers now belong to this player,
            // at health 0 with an attack limit of 0.
            Assert.Equal(("Tower", "Tower"), (Obj("Tower4").tag, Obj("Tower5").tag));
            Assert.Equal((0, "0", "tower_0", 0), (Health("Tower4"), Shown("Tower5"), Sprite("Tower5"), T("Tower5").GetAttackLimit()));
            // The opponent's soldier reached its own Tower2 and healed it from 30 to 31.
            Assert.Equal(31, Health("Tower2"));
            // Tower3 and Tower1 attack each other: their soldiers met half way and both went.
            Assert.Equal((30, 30), (Health("Tower3"), Health("Tower1")));
            Assert.DoesNotContain(Runtime.Objects, g => g.activeInHierarchy && g.name.Contains("Soldier(Clone)"));
            // A soldier reaching an enemy tower above health 1 takes its attack power off.
            Do(Spawn("Asha", "Tower3", "Tower1"), "wait 3.5");
            Assert.Equal(29, Health("Tower1"));
        }

        [Fact]
        public void J12_CapturedSoldiersAreSentOnAlongTheCapturingTowersLines()
        {
            // The own tower is at 65, and so are the opponent's Tower1 and Tower2; Tower4 and
            // Tower5 start at 40.
            Second(65, 40, 40);
            Do(Attack("Bob", "Tower2", "Tower1"), Attack("Bob", "Tower1", "Tower4"), Attack("Bob", "Tower1", "Tower5"));
            // The two soldiers from Tower2 reach Tower1, which is already at 65. Instead of
            // healing it they are captured and sent on along Tower1's lines, taking Tower4 and
            // Tower5 each from 40 to 39.
            Do(Spawn("Bob", "Tower2", "Tower1"), "wait 0.3", Spawn("Bob", "Tower2", "Tower1"), "wait 3");
            Assert.Equal((65, 39, 39), (Health("Tower1"), Health("Tower4"), Health("Tower5")));
            // Their pool (six soldiers) hands the two sent-on soldiers out again.
            Do(Enumerable.Repeat(Spawn("Bob", "Tower2", "Tower1"), 6).ToArray());
            Assert.Equal(6, Runtime.Objects.Count(g => g.activeInHierarchy && g.name == "EnemyAttackSoldier(Clone)"));
        }

        [Fact]
        public void J13_TowerUpkeepShowsHealthLimitsAndOwnerAndDropsLinesOverTheLimit()
        {
            // Own Tower3 at 10, Tower4 at 65 and Tower5 at 5.
            Second(10, 65, 5);
            Line("Tower3", "Tower4");
            Line("Tower3", "Tower5");
            // At health 10 the attack limit is 2, so both lines fit.
            Assert.Equal((2, 2), (T("Tower3").GetAttackLimit(), T("Tower3").GetNumberOfAttacksUsed()));
            // Tower4 at 65 shows no number but the infinite symbol.
            Assert.Equal(("", true), (Shown("Tower4"), T("Tower4").transform.Find("infinite_Symbol").gameObject.activeSelf));
            Assert.Equal(("tower_1", "enemy_1", "unclaimed_2", "unclaimed_0"), (Sprite("Tower3"), Sprite("Tower1"), Sprite("Tower4"), Sprite("Tower5")));
            var indicators = new[] { "attack_Indicator_1", "attack_Indicator_2", "attack_Indicator_3" }.Select(n => T("Tower3").transform.Find(n).gameObject).ToArray();
            // Two of the three attack indicators show, matching the limit of 2 and the two lines
            // in use.
            Assert.Equal(new[] { true, true, false }, indicators.Select(g => g.activeSelf));
            Assert.Equal("tower_attack", indicators[0].GetComponent<SpriteRenderer>().sprite.name);

            Output.GetStringBuilder().Clear();
            // One enemy soldier takes Tower3 from 10 to 9. That lowers its limit to 1, changes its
            // sprite and drops the line to Tower5, drawn second, without sending lineCutInfo.
            Do(Attack("Bob", "Tower1", "Tower3"), Spawn("Bob", "Tower1", "Tower3"), "wait 4");
            Assert.Equal((9, "9", "tower_0", 1), (Health("Tower3"), Shown("Tower3"), Sprite("Tower3"), T("Tower3").GetAttackLimit()));
            Assert.Equal(new[] { "Tower4" }, T("Tower3").GetAttackedTowersList().Select(t => t.name));
            Assert.Contains("Hammer", T("Tower3").transform.Find("animator").GetComponent<Animator>().triggers);
            Assert.DoesNotContain("lineCutInfo", Printed);
        }

        [Fact]
        public void J14_LosingTheLastTowerSendsGameOverOnceWithTheWinner()
        {
            // The own tower is at health 1, and two enemy soldiers 0.3 s apart take it.
            Second(1, 40, 40);
            Do(Attack("Bob", "Tower1", "Tower3"), Spawn("Bob", "Tower1", "Tower3"), "wait 0.3", Spawn("Bob", "Tower1", "Tower3"), "wait 4.5");
            Assert.Equal("EnemyTower", Obj("Tower3").tag);
            // The losing client sends gameover naming the opponent as winner, and exactly one
            // printed line mentions gameover at all.
            Assert.Equal(1, Count(Sent("{'event_name':'gameover','gameover':'true','winner':'Bob','looser':'Asha'}")));
            Assert.Equal(1, Count("gameover"));
        }

        [Fact]
        public void J15_TheServersGameOverShowsTheWinnerEvenAfterALaterMessage()
        {
            First();
            Line("Tower1", "Tower4");
            // The server's gameover alone doesn't set the manager's gameOver flag within a second.
            Do("server {'event_name':'gameover','jsonData':{'gameover':{'winner':'Asha','gameover':true}}}", "wait 1");
            Assert.False(Manager.gameOver);
            // After a later relay, the game over screen shows the winner's name in capitals
            // followed by Wins. The level and the line are hidden, and no exception was printed.
            Do(Attack("Bob", "Tower3", "Tower5"), "wait 1");
            Assert.True(Obj("GameOverScreen").activeSelf);
            Assert.Equal("ASHA Wins", global::Player.TextOf(Obj("GameOverText")));
            Assert.False(Named("Level1(Clone)").activeSelf);
            Assert.False(Named("Line(Clone)").activeSelf);
            Assert.DoesNotContain("Exception", Printed);
        }

        [Fact]
        public void J16_TheOpponentLeftWinsTheGame()
        {
            First();
            // The opponent leaves, then the server names the opponent as winner. The client still
            // sends its own gameover as the winner and shows the left-the-game text, with one
            // gameover request in all.
            Do("server {'event_name':'leave_user'}", "server {'event_name':'gameover','jsonData':{'gameover':{'winner':'Bob','gameover':true}}}", "wait 2");
            Assert.Contains(Sent("{'event_name':'gameover','gameover':'true','winner':'Asha','looser':'Bob'}"), Printed);
            Assert.Equal("BOB Left the Game You Win", global::Player.TextOf(Obj("GameOverText")));
            Assert.Equal(1, Count("client: request {\"event_name\":\"gameover\""));
        }

        [Fact]
        public void J17_LeavingSendsLeaveUserAndLoadsSceneZero()
        {
            First();
            // Leaving sends leave_user, returns to the shell scene and disconnects the socket, as
            // the printed message shows.
            Do("call InGameUI LeaveGame");
            Assert.Contains(Sent("{'event_name':'leave_user','username':'Asha'}"), Printed);
            Assert.Equal(GameScenes.Shell, Scenes.Current);
            Assert.Contains("Disconect Socket Id", Printed);
        }

        [Fact]
        public void J18_UsernameTakenOpensItsPanelWhichCloses()
        {
            player = Start("jalvatix");
            // user_taken opens the panel with OpenUsername. Closing it fires CloseUsername, and
            // 0.5 s later the panel is inactive.
            Do("server {'event_name':'user_taken'}");
            var panel = Obj("UsernameTakenPanel");
            Assert.Contains("OpenUsername", panel.GetComponent<Animator>().triggers);
            Do("call UsernameTaken Close_UsernameTakenPanel", "wait 0.5");
            Assert.Contains("CloseUsername", panel.GetComponent<Animator>().triggers);
            Assert.False(panel.activeSelf);
        }

        [Fact]
        public void J19_AnIdleSocketStaysOpenAndReconnectsAfterADropAndWhenTheInternetIsBack()
        {
            player = Start("jalvatix");
            // The underlying socket object is kept to show that 60 idle seconds neither replace it
            // nor close it.
            var socket = Socket.Instance.GetSocket().Socket;
            Do("wait 60");
            Assert.Same(socket, Socket.Instance.GetSocket().Socket);
            Assert.True(socket.IsOpen);
            Assert.Equal(1, Count("\"event_name\":\"signup\""));
            // After a drop the client reconnects and signs up again within 1.1 s.
            Do("drop", "wait 1.1");
            Assert.Equal(2, Count("\"event_name\":\"signup\""));
            // While offline for 10 s it reports no internet and makes no further sign-up. Back
            // online, it signs up a third time within 1.1 s.
            Do("offline", "wait 10");
            Assert.Contains("No Internet available", Printed);
            Assert.Equal(2, Count("\"event_name\":\"signup\""));
            Do("online", "wait 1.1");
            Assert.Equal(3, Count("\"event_name\":\"signup\""));
        }

        [Fact]
        public void J20_AnIdleTowerHealsAfterTheStartAndAnArmedOneDoesNot()
        {
            player = Start("jalvatix");
            // Before game_start no tower heals: after 7 s, Tower1 and Tower2 still share one
            // value.
            Do(FirstSignUp, Opponent, "wait 7");
            int start = Health("Tower2");
            Assert.Equal(start, Health("Tower1"));
            Do(GameStart, "wait 3.1");
            Line("Tower1", "Tower4");
            // 6.1 s after the line, the idle Tower2 has gained 1 and the armed Tower1 nothing. 1.5
            // s later, Tower2 has gained 2.
            Do("wait 6.1");
            Assert.Equal((start + 1, start), (Health("Tower2"), Health("Tower1")));
            Do("wait 1.5");
            Assert.Equal(start + 2, Health("Tower2"));
            // Once Tower2 draws a line of its own, it gains nothing in the next 1.5 s.
            Line("Tower2", "Tower5");
            Do("wait 1.5");
            Assert.Equal(start + 2, Health("Tower2"));
        }

        [Fact]
        public void R25_ThePointerPiecesLightUpUnderThePointerAndDragThenSnapBack()
        {
            player = Start("jalvatix");
            // Reversing Px, pixel 60 1344 is world (−2.5, 2): (60 − 540) / 192 and (1344 − 960) /
            // 192. The highlight shows there and hides at 1000 700.
            Do("mouse move 60 1344", "wait 0.1");
            Assert.True(Named("Highlight").activeSelf);
            Do("mouse move 1000 700", "wait 0.1");
            Assert.False(Named("Highlight").activeSelf);
            // Pressing at world (2.5, 2) and moving to pixel 1212 1536, which is world (3.5, 3),
            // drags the piece there. On release it snaps back to (2.5, 2).
            Do("mouse move 1020 1344", "mouse down 1020 1344", "mouse move 1212 1536", "wait 0.5");
            Assert.True(Vector3.Distance(new Vector3(3.5f, 3f, 0f), Obj("DragPiece").transform.position) < 0.001f);
            Do("mouse up 1212 1536", "wait 0.1");
            Assert.Equal(new Vector3(2.5f, 2f, 0f), Obj("DragPiece").transform.position);
        }

        // ---- the rules the client computes itself ------------------------------------------------------------

        [Theory]
        [InlineData(0, 0)]
        [InlineData(5, 1)]
        [InlineData(20, 2)]
        [InlineData(40, 3)]
        [InlineData(65, 3)]
        [InlineData(66, 0)]
        public void R1_TheAttackLimitFollowsTheHealthBand(int health, int limit)
        {
            // As second player, the own Tower3 takes the given health from level_status. The cases
            // give limit 0 at 0 and at 66, 1 at 5, 2 at 20, and 3 at 40 and at 65.
            player = Start("jalvatix");
            Do(SecondSignUp(health, 40, 40), "wait 0.1");
            Assert.Equal(limit, T("Tower3").GetAttackLimit());
        }

        [Fact]
        public void R2_HealingStopsAt65WhereTheNextSoldierIsCapturedAndWithoutLinesReleased()
        {
            // The enemy Tower1 starts at 64. The first soldier heals it to 65; the second arrives
            // at 65 and is captured, but with no lines from Tower1 it is released. Every
            // EnemyAttackSoldier clone ends inactive and not held by a captured tower.
            Second(64, 40, 40);
            Do(Attack("Bob", "Tower2", "Tower1"), Spawn("Bob", "Tower2", "Tower1"), "wait 0.3", Spawn("Bob", "Tower2", "Tower1"), "wait 2");
            Assert.Equal(65, Health("Tower1"));
            var soldiers = Runtime.Objects.Where(g => g.name == "EnemyAttackSoldier(Clone)").ToList();
            Assert.All(soldiers, g => Assert.False(g.activeSelf || g.GetComponent<MoveBoximon>().inUseByCapturedTower));
        }

        [Fact]
        public void R3_TheClientWinsWhenTheOpponentHoldsNoTowerAndNotBefore()
        {
            First();
            // Tower3 is set to 0 directly, without any message.
            T("Tower3").SetTowerHealth(0);
            Line("Tower1", "Tower3");
            // One own soldier reaches Tower3. A second after the spawn no gameover has been
            // printed yet; three seconds more leave Tower3 own and one gameover sent with the own
            // name as winner.
            Do(Spawn("Asha", "Tower1", "Tower3"), "wait 1");
            Assert.DoesNotContain("gameover", Printed);
            Do("wait 3");
            Assert.Equal("Tower", Obj("Tower3").tag);
            Assert.Equal(1, Count(Sent("{'event_name':'gameover','gameover':'true','winner':'Asha','looser':'Bob'}")));
        }
    }
}
