// Stands in for the Ludo scene of the ludo bundle: what the scene holds and the code does not create itself.
// The board is a 15 x 15 grid of 1-unit squares: a ring of 52 track squares shared by the four homes (each home's
// way points start 13 squares after the previous home's), then the home's own 5-square column and its destination.
// Home h is seat h, in the token sprite order red, green, yellow, blue; each start square and the square 8 ahead of it
// are stars (safe). Fields holding the board, the match controller or a home are set by hand: left to the inspector
// fill they would get new placeholder controllers whose Awake takes over the singletons.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
    static readonly COLOR[] LudoColors = { COLOR.red, COLOR.green, COLOR.yellow, COLOR.blue };

    static Sprite LudoArt(string name) => new Sprite { name = name };

    static GameObject LudoObject(string name, Transform parent, bool active = true, bool shown = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!shown) go.transform.localScale = Vector3.zero;
        go.SetActive(active);
        return go;
    }

    static T LudoPart<T>(string name, Transform parent, bool active = true, bool shown = true) where T : Component =>
        LudoObject(name, parent, active, shown).AddComponent<T>();

    static Text LudoText(string name, Transform parent, string text = "")
    {
        var t = LudoPart<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>An inspector field the code keeps private.</summary>
    static void LudoSet(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
            .SetValue(target, value);

    /// <summary>Grid cell (x, y) turned clockwise by a home's quarter turns.</summary>
    static Vector3 LudoCell(int x, int y, int turns)
    {
        for (int i = 0; i < turns; i++) { int ox = x; x = y; y = 14 - ox; }
        return new Vector3(x, y, 0f);
    }

    /// <summary>A square of the track at grid cell (x, y), turned back clockwise by the home's quarter turns.</summary>
    static LudoBoxProperty LudoSquare(string name, Transform parent, int x, int y, int turns, BoxType type)
    {
        var box = LudoPart<LudoBoxProperty>(name, parent);
        box.transform.position = LudoCell(x, y, turns);
        box.box_type = type;
        return box;
    }

    static void BuildLudo()
    {
        var socket = Add<Socket_Connection>();
        Add<LudoLoading>();
        var ui = Add<UIManager>();
        Add<SocketEventReceiverPlaying>();
        var popup = Add<DefaultPopup>();
        Add<Socket_EventManager>();
        var receiver = Add<Socket_EventReceiver>();
        Add<EventManager>();
        var signals = Add<SignalManager>();
        Add<Reconnection>();

        // Assets: 4 token sprites, 6 dice faces, the auto button's two sprites, the signal sprites.
        var gs = Add<LudoGS>();
        gs.Token_image = new List<Sprite> { LudoArt("Token_red"), LudoArt("Token_green"), LudoArt("Token_yellow"), LudoArt("Token_blue") };
        gs.dice_image = new List<Sprite>();
        for (int i = 1; i <= 6; i++) gs.dice_image.Add(LudoArt("Dice_" + i));
        gs.dice_anim = new List<Sprite> { LudoArt("Dice_roll") };
        gs.AutoOn = LudoArt("AutoOn");
        gs.AutoOff = LudoArt("AutoOff");
        gs.ReloadDice = LudoArt("Dice_reload");
        var signal = LudoObject("SignalIndicator_Bg", null);
        LudoPart<Image>("Signal", signal.transform);
        LudoText("signalTxt", signal.transform);
        LudoText("Latancy", signal.transform);
        signals.PlayingPngs = new List<Sprite> { LudoArt("strong"), LudoArt("medium"), LudoArt("weak") };

        // Board, match controller, the four homes and their squares.
        var mc = Add<LudoMatchController>("MC");
        var board = Add<LudoBoardController>("Board");
        mc.bc = board;
        mc.mc = mc;
        board.mc = mc;
        var track = LudoObject("MovePath", board.transform);
        var ring = new List<Transform>();
        int[][] cells =
        {
            new[] { 1, 8 }, new[] { 2, 8 }, new[] { 3, 8 }, new[] { 4, 8 }, new[] { 5, 8 },
            new[] { 6, 9 }, new[] { 6, 10 }, new[] { 6, 11 }, new[] { 6, 12 }, new[] { 6, 13 }, new[] { 6, 14 }, new[] { 7, 14 },
        };
        for (int q = 0; q < 4; q++)
        {
            // Each quarter: 5 + 6 + 1 squares from a home's start square, then the corner before the next home's start.
            for (int i = 0; i < cells.Length; i++)
                ring.Add(LudoSquare("Box" + (13 * q + i), track.transform, cells[i][0], cells[i][1], q,
                    i == 0 || i == 8 ? BoxType.Star : BoxType.Simple).transform);
            ring.Add(LudoSquare("Box" + (13 * q + 12), track.transform, 8, 14, q, BoxType.Simple).transform);
        }
        var homes = LudoObject("Home", null);
        var boardHomes = new List<LudoHomeController>();
        for (int h = 0; h < 4; h++)
        {
            string c = LudoColors[h].ToString().Substring(0, 1).ToUpper();
            var home = LudoPart<LudoHomeController>("Home" + h, homes.transform);
            home.name = h;
            home.color = LudoColors[h];
            home.gameObject.AddComponent<Image>();
            home.gameObject.AddComponent<Animator>();
            home.way_Point = new List<Transform>();
            for (int i = 0; i < 51; i++) home.way_Point.Add(ring[(13 * h + i) % 52]);
            for (int i = 1; i <= 5; i++) home.way_Point.Add(LudoSquare(c + "_Column" + i, track.transform, i, 7, h, BoxType.Simple).transform);
            var destination = LudoSquare(c + "_Destination", track.transform, 6, 7, h, BoxType.Destination);
            for (int i = 0; i < 4; i++) LudoPart<Canvas>("Slot" + i, destination.transform).transform.localPosition = new Vector3(0f, 0.2f * i, 0f);
            home.way_Point.Add(destination.transform);
            home.home_point = new List<Transform>();
            home.home_point_PG = new List<Transform>();
            for (int i = 0; i < 4; i++)
            {
                home.home_point.Add(LudoSquare(c + "_Home" + (i + 1), track.transform, 2 + i % 2 * 2, 10 + i / 2 * 2, h, BoxType.Home).transform);
                home.home_point_PG.Add(LudoSquare(c + "_HomePG" + (i + 1), track.transform, 2 + i % 2 * 2, 10 + i / 2 * 2, h, BoxType.Home).transform);
            }
            home.transform.position = LudoCell(3, 11, h);
            home.UserLeftIcon = LudoObject("UserLeftIcon", home.transform, false);
            boardHomes.Add(home);
        }

        // The token prefab: a button with its image (child 0), its ring and a scale animator.
        var token = StandIn.Scenes.Prefab("Token");
        var player = token.AddComponent<LudoPlayer>();
        token.AddComponent<Canvas>();
        token.AddComponent<Button>();
        player.Player_image = LudoPart<Image>("TokenImage", token.transform);
        player.Ring = LudoPart<Image>("Ring", token.transform);
        player.mc = mc;
        player.playerHome = boardHomes[0];

        // Seat panels: panel 0 is this user's (GameManager.SetPlayerSeatIndex turns the others around it).
        var gm = Add<GameManager>();
        gm.Red = new Color(0.92f, 0.1f, 0.18f);
        gm.Green = new Color(0.47f, 0.87f, 0.27f);
        gm.Yellow = new Color(1f, 0.85f, 0.2f);
        gm.Blue = new Color(0.24f, 0.5f, 0.79f);
        gm.RedBG = LudoArt("RedBG");
        gm.GreenBG = LudoArt("GreenBG");
        gm.YellowBG = LudoArt("YellowBG");
        gm.BlueBG = LudoArt("BlueBG");
        gm.PlayerPref = token;
        gm.player_list = new List<Players>();
        for (int i = 0; i < 4; i++)
        {
            var seat = LudoPart<Players>("PlayerPanel" + i, null, true, false);
            seat.gameObject.AddComponent<Animator>();
            seat.gameObject.AddComponent<AudioSource>();
            seat.PlayerHome = boardHomes[i];
            seat.UserName = LudoText("UserName" + i, seat.transform, "Waiting...");
            seat.Score = LudoText("Score" + i, seat.transform);
            seat.PlayerProfile = LudoPart<IMGLoader>("Profile" + i, seat.transform);
            var dice = LudoPart<LudoDice>("Dice" + i, seat.transform, true, false);
            dice.mc = mc;
            dice.gameObject.AddComponent<Image>();
            dice.gameObject.AddComponent<Button>();
            seat.Dice = dice.gameObject;
            // This user's auto button is the board's.
            if (i == 0)
            {
                board.AutoBtn = LudoPart<Image>("AutoBtn", seat.transform);
                board.AutoBtn.gameObject.AddComponent<Button>();
                board.AutoBtn.sprite = gs.AutoOff;
            }
            seat.autobutton = i == 0 ? board.AutoBtn.gameObject : LudoObject("AutoButton" + i, seat.transform);
            seat.Arrow = LudoObject("Arrow" + i, seat.transform, false);
            seat.TurnCounterParent = LudoObject("TurnCounter" + i, seat.transform);
            for (int k = 0; k < 3; k++) LudoPart<Image>("Turn" + k, seat.TurnCounterParent.transform);
            seat.MsgBox = LudoObject("ChatBubble" + i, seat.transform, false);
            seat.MsgText = LudoText("ChatText" + i, seat.MsgBox.transform);
            gm.player_list.Add(seat);
        }
        gm.counterParent = LudoObject("CountdownPanel", null, false);
        gm.counterText = LudoText("CountdownText", gm.counterParent.transform);
        gm.DateAndTimeText = LudoText("Clock", null);
        gm.TableIdText = LudoText("TableId", null);
        gm.Plus56PopupAnimation = LudoObject("Plus56Popup", null, true, false);
        LudoText("Plus56Text", gm.Plus56PopupAnimation.transform, "+56");

        // Point game: the global timer and the score button, score path panels.
        var timer = LudoPart<GlobalTimer>("GlobalTimer", null);
        timer.tiktiktime = false;
        timer.timerText = LudoText("Time", timer.transform);
        gm.globelTImerObject = timer.gameObject;
        var path = Add<SetScoreValueOnPath>();
        gm.globelScoreButtonObject = LudoObject("ScoreButton", null);
        path.Bg = LudoObject("ScorePathPanel", path.transform, false);
        path.FTUE = LudoObject("ScorePathHelp", path.transform, false);
        LudoSet(path, "ScoreBtn", gm.globelScoreButtonObject.AddComponent<Button>());

        // Buttons, menus, chat and popups.
        var menuBtn = LudoPart<Button>("MenuBtn", null);
        var chatBtn = LudoPart<Button>("ChatBtn", null);
        receiver.chatBtn = chatBtn;
        receiver.allpopup = new[] { menuBtn.gameObject, chatBtn.gameObject };
        gm.Allbuttons = new List<GameObject> { menuBtn.gameObject, chatBtn.gameObject };
        receiver.playerWaitPanel = LudoObject("WaitingPanel", null);
        LudoText("WaitingText", receiver.playerWaitPanel.transform, "Waiting for players");
        var code = LudoObject("GamePlayCodePanel", null, false);
        LudoSet(receiver, "gamePlayCodePanel", code);
        receiver.gameplaycodetxt = LudoText("GamePlayCode", code.transform);
        var menu = LudoObject("Menu", null);
        LudoObject("MenuMask", menu.transform, true, false);
        LudoPart<Button>("MenuClose", menu.transform);
        LudoObject("MenuPanel", menu.transform, true, false);
        var chat = LudoObject("Chat", null);
        gm.chatGameObject = chat;
        LudoObject("ChatMask", chat.transform, true, false);
        LudoPart<Button>("ChatClose", chat.transform);
        var chatPanel = LudoObject("ChatPanel", chat.transform, true, false);
        var chatList = LudoObject("ChatList", chatPanel.transform);
        for (int i = 0; i < 4; i++)
        {
            var msg = LudoObject("ChatMsg" + i, chatList.transform);
            LudoText("Label", msg.transform);
            msg.AddComponent<Button>();
            msg.AddComponent<ChatmsgText>();
        }
        chatList.AddComponent<ChatManager>();
        var allPopup = LudoObject("All popup", null);
        foreach (var name in new[] { "SettingPopup", "ChatPopup" })
        {
            var one = LudoObject(name, allPopup.transform);
            one.AddComponent<Image>().enabled = false;
            one.AddComponent<Animator>();
            LudoObject(name + "Panel", one.transform, true, false);
        }
        var rules = LudoPart<SetAligmentOfText>("Rules_CashMode", null, true, false);
        LudoSet(rules, "displayText", LudoText("Rules", rules.transform));
        var confirm = LudoObject("ConfirmPopup", null);
        confirm.AddComponent<Image>().enabled = false;
        var confirmPanel = LudoObject("ConfirmPanel", confirm.transform, true, false);
        ui.popupText = LudoText("ConfirmText", confirmPanel.transform);
        ui.Soundbtn = LudoPart<Image>("SoundBtn", allPopup.transform.GetChild(0).GetChild(0));
        ui.Soundbtn.sprite = LudoArt("SoundOff");
        ui.MusicBtn = LudoPart<Image>("MusicBtn", allPopup.transform.GetChild(0).GetChild(0));
        ui.MusicBtn.sprite = LudoArt("MusicOn");
        ui.TimerCountScreen = LudoObject("TimerCountScreen", null, false);
        ui.TimerCountScreen.AddComponent<Animator>();
        ui.BalanceValue = LudoText("BalanceValue", null);
        ui.PartnerFlag = LudoObject("PartnerFlag", null);
        popup.transform.localScale = Vector3.zero;
        popup.NoInternetpopup = LudoObject("NoInternetPopup", null, true, false).transform;
        popup.NoInternetpopup.gameObject.AddComponent<Canvas>();
        LudoText("NoInternetText", popup.NoInternetpopup, "No internet connection");
        socket.loadingImg = LudoObject("LoadingImage", null);
        var modes = LudoPart<SetPlayingMode>("PlayingMode", null);
        modes.classicMode = LudoObject("ClassicModePanel", modes.transform, false);
        modes.pointGameMode = LudoObject("PointGameModePanel", modes.transform, false);
        socket.setPlayingModes = new List<SetPlayingMode> { modes };
        var music = LudoObject("Music", null);
        music.AddComponent<AudioSource>();
        LudoPart<SoundManager>("SoundManager", music.transform).gameObject.AddComponent<AudioSource>();

        // Result screen: the objects WinnerScreen finds by name, its seat-index bubbles and the exit popup.
        var winner = LudoPart<WinnerScreen>("WinnerScreen", null);
        ui.WinnerScreen = winner.gameObject;
        foreach (var name in new[] { "player1Name", "Player2NameWinner", "player4Name",
                     "player1Coin", "player2Coin", "player2Coinloser", "player3Coinloser", "player4Coinloser" })
            LudoText(name, winner.transform);
        winner.Player2NameLoser = LudoText("Player2NameLoser", winner.transform);
        winner.Player3Name = LudoText("player3Name", winner.transform);
        foreach (var name in new[] { "Loser2", "Loser3", "Loser4", "Winner2", "PLAY_AGAIN", "EXIT_Btn" })
            LudoObject(name, winner.transform);
        foreach (var name in new[] { "Profile1", "Player2ProfileWinner", "Player3ProfileWinner", "Player4ProfileWinner", "Player2ProfileLoser", "Profile3", "Profile4" })
            LudoPart<IMGLoader>(name, winner.transform);
        GameObject Bubble(string name)
        {
            var bubble = LudoPart<RematchMessage>(name, winner.transform, false);
            bubble.userSeatIndex = LudoText(name + "Seat", bubble.transform);
            bubble.userMsg = LudoText(name + "Msg", bubble.transform);
            return bubble.gameObject;
        }
        winner.Player1SeatIndex = Bubble("Player1Bubble");
        winner.Player2SeatIndexLoser = Bubble("Player2LoserBubble");
        winner.Player2SeatIndexWinner = Bubble("Player2WinnerBubble");
        winner.Player3SeatIndex = Bubble("Player3Bubble");
        winner.Player4SeatIndex = Bubble("Player4Bubble");
        winner.Player3SeatIndexWinner = Bubble("Player3WinnerBubble");
        winner.Player4SeatIndexWinner = Bubble("Player4WinnerBubble");
        winner.ShowWinningMessage = Bubble("GameEndBubble");
        winner.ChipsOrCash = new[] { LudoObject("Chips", winner.transform) };
        winner.PTSTexts = new[] { LudoObject("Points", winner.transform, false) };
        winner.Player3Winner = LudoObject("Player3Winner", winner.transform, true, false);
        winner.Player4Winner = LudoObject("Player4Winner", winner.transform, true, false);
        var lobby = Add<BackToLobby>();
        lobby.winningPanel = winner.gameObject;
        lobby.backtolobbyPopup = LudoObject("BackToLobbyPopup", null, false);
        lobby.msgText = LudoText("BackToLobbyText", lobby.backtolobbyPopup.transform);

        // The developer login panel, as the editor scene holds it.
        var dev = LudoPart<PlayerData>("DevLoginPanel", null);
        foreach (var field in new[] { "no_Of_Spot", "user_id", "user_Name", "entry_fee", "con_id", "play_code" })
            LudoSet(dev, field, LudoPart<InputField>(field, dev.transform));
        Dropdown Choice(string name, params string[] options)
        {
            var d = LudoPart<Dropdown>(name, dev.transform);
            d.captionText = LudoText(name + "Caption", d.transform);
            d.AddOptions(new List<string>(options));
            return d;
        }
        dev.picDropdown = Choice("picDropdown", "avatar1", "avatar2");
        dev.urlDropdown = Choice("urlDropdown", "http://127.0.0.1:3000");
        dev.gameTypeNameDropdown = Choice("gameTypeNameDropdown", "ludo", "pointGame");
        dev.toggle = LudoPart<Toggle>("toggle", dev.transform);

        // Scene pieces no code calls: a move button and the lobby list.
        var send = LudoPart<Send2Event>("Send2Event", null);
        send.gameObject.AddComponent<Button>();
        send.tokenIndex = 1;
        var wait = LudoPart<WaitForPlayer>("WaitForPlayer", null);
        wait.playerParent = LudoObject("JoinedPlayers", wait.transform).transform;
        wait.playerPrefab = StandIn.Scenes.Prefab("JoinPlayer");
        var row = wait.playerPrefab.AddComponent<JoinPlayer>();
        row.userID = LudoText("Id", wait.playerPrefab.transform);
        row.userName = LudoText("Name", wait.playerPrefab.transform);
        row.userWinAmmount = LudoText("Win", wait.playerPrefab.transform);
        wait.pos = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(0, -1, 0), new Vector3(0, -2, 0), new Vector3(0, -3, 0) };
    }
}
