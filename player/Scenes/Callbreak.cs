// Stands in for the Callbreak scene of the callbreak bundle: what the scene holds and the code does not create itself.
// The singletons each on their own object; popups and panels start hidden, with their texts inside them; the player's
// seat, the opponent prefab and the seat layouts of CardManager.AllPlayerInfo (0: two seats, 1: four), placed round
// the four throw spots of the table; the bid panel with its buttons 1 to 13; the buttons whose component is out of
// reach when pressed (the score button, the close buttons of game info and how to play); the hand (BoardController's
// layout group) and the card prefab (a root Image, the face Image as child 0, an EventTrigger and a CardController);
// the score board's row prefab (a title and one cell per seat); the test sign-in panel, pointed at the game server on
// this machine.
using System.Collections.Generic;
using System.Reflection;
using CallBreak.CardHouse;
using CallBreak.GamePlay;
using CallBreak.Playing;
using CallBreak.Socket;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class GameScenes
{
    const string CbServer = "http://127.0.0.1:3000";

    static void CbSet(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static GameObject CbObject(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T CbPart<T>(string name, Transform parent) where T : Component => CbObject(name, parent).AddComponent<T>();

    /// <summary>A seat: PlayerController and ImageLoader on the root, the bid bubble hidden with its text inside.</summary>
    static PlayerController CbSeat(GameObject root)
    {
        var player = root.AddComponent<PlayerController>();
        player.ImageLoader = root.AddComponent<ImageLoader>();
        player.ImageLoader.profileImage = CbPart<Image>("Avatar", root.transform);
        var bubble = CbPart<SetMessageData>("messageData", root.transform);
        bubble.msgPopup = CbObject("msgPopup", bubble.transform, false);
        bubble.msgBackGround = bubble.msgPopup.AddComponent<Image>();
        bubble.bidSelectionText = CbPart<Text>("bidSelectionText", bubble.msgPopup.transform);
        player.messageData = bubble;
        return player;
    }

    static PlayerPositionAndRotationInfo CbPlace(float x, float y, GameObject throwSpot) =>
        new PlayerPositionAndRotationInfo { PlayerProfilePostion = new Vector2(x, y), ThrownCardPosition = throwSpot };

    static void BuildCallbreak()
    {
        var socket = Add<SocketConnection>();
        socket.gameObject.AddComponent<SocketHandler>();
        CbSet(socket, "NoInternetPopup", CbObject("NoInternetPopup", socket.transform, false));
        Add<CallbreakLoading>();
        Add<SocketEventManager>();
        Add<SocketEventReceiver>();
        Add<CallBreak.EventManager>();

        // The table: four throw spots, my own seat at the bottom, the hand.
        var board = Add<BoardController>();
        var spots = new GameObject[4];
        var spotAt = new[] { new Vector2(0, -100), new Vector2(-150, 0), new Vector2(0, 100), new Vector2(150, 0) };
        for (int i = 0; i < 4; i++)
        {
            spots[i] = CbObject("ThrowSpot" + i, board.transform);
            ((RectTransform)spots[i].transform).anchoredPosition = spotAt[i];
        }
        CbSet(board, "tableCardsParents", spots);
        CbSet(board, "cardPosition", spots[0].transform);
        CbSet(board, "horizontalLayoutGroup", CbPart<HorizontalLayoutGroup>("MyCards", board.transform));

        var game = Add<GameController>();
        game.DisableColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        game.EnableColor = Color.white;
        game.redColor = Color.red;
        game.greenColor = Color.green;
        game.ThisPlayer = CbSeat(CbObject("ThisPlayer", game.transform));
        CbSet(game.ThisPlayer, "PlayerPositionAndRotationInfo", CbPlace(0, -300, spots[0]));
        var opponent = Scenes.Prefab("OpponentPlayer");
        CbSeat(opponent);
        CbSet(game, "opponentPlayerPrefab", opponent);
        CbSet(game, "opponentPlayerParent", CbObject("Opponents", game.transform).transform);
        CbSet(game, "exitGamePopup", CbObject("exitGamePopup", game.transform, false));
        game.roundScoreBtn = CbPart<Button>("roundScoreBtn", game.transform);
        game.roundScoreBtn.onClick.AddListener(game.OnClickShowRoundScore);

        var cards = Add<CardManager>();
        cards.AllPlayerInfo = new[]
        {
            new PLayerSetup { Arrayof = "2 seats", MaxPlayerCount = 2, playerPositionAndRotationInfos = new[] { CbPlace(0, 300, spots[2]) } },
            new PLayerSetup
            {
                Arrayof = "4 seats", MaxPlayerCount = 4,
                playerPositionAndRotationInfos = new[] { CbPlace(-600, 0, spots[1]), CbPlace(0, 300, spots[2]), CbPlace(600, 0, spots[3]) }
            },
        };
        var card = Scenes.Prefab("Card");
        card.AddComponent<Image>();
        CbPart<Image>("Face", card.transform);
        card.AddComponent<EventTrigger>();
        card.AddComponent<CardController>();
        CbSet(cards, "cardPrefab", card);

        // Popups and panels, hidden until the code opens them.
        var manager = Add<CallBreak.GamePlay.GameManager>();
        var menu = CbObject("menupopupObj", manager.transform, false);
        CbSet(manager, "menupopupObj", menu);
        CbSet(manager, "menupopupTransform", menu.transform);
        CbSet(manager, "leaveTablePopupObj", CbObject("leaveTablePopupObj", manager.transform, false));
        var alert = CbObject("alertPopupObj", manager.transform, false);
        CbSet(manager, "alertPopupObj", alert);
        CbSet(game, "AlertText", CbPart<TextMeshProUGUI>("AlertText", alert.transform));
        var lobby = menu.AddComponent<CallBreak.GamePlay.BackToLobby>();
        lobby.GameInfoPopup = CbObject("GameInfoPopup", manager.transform, false);
        CbPart<Button>("CloseGameInfo", lobby.GameInfoPopup.transform).onClick.AddListener(lobby.CloseGameInfoPopup);
        lobby.HowtoPlayscreen = CbObject("HowtoPlayscreen", manager.transform, false);
        CbPart<Button>("CloseHowtoPlay", lobby.HowtoPlayscreen.transform).onClick.AddListener(lobby.CloseHowtoplay);
        CbSet(lobby, "SoundOn", new Sprite { name = "SoundOn" });
        CbSet(lobby, "SoundOff", new Sprite { name = "SoundOff" });

        var messages = Add<MessageController>();
        messages.StartMessageBG = CbObject("StartMessageBG", messages.transform, false);
        messages.StartMessage = CbPart<Text>("StartMessage", messages.StartMessageBG.transform);
        messages.LockedTableBG = CbObject("LockedTableBG", messages.transform, false);
        messages.LockedTablemsg = CbPart<TextMeshProUGUI>("LockedTablemsg", messages.LockedTableBG.transform);
        messages.MessagePopup = CbObject("MessagePopup", messages.transform, false);
        messages.PopupText = CbPart<Text>("PopupText", messages.MessagePopup.transform);
        messages.MessageNotifyBG = CbObject("MessageNotifyBG", messages.transform, false);
        messages.MessageNotifytext = CbPart<Text>("MessageNotifytext", messages.MessageNotifyBG.transform);
        messages.TopMessageBG = CbObject("TopMessageBG", messages.transform, false);
        messages.TopMsgText = CbPart<Text>("TopMsgText", messages.TopMessageBG.transform);
        messages.IamBackPopup = CbObject("IamBackPopup", messages.transform, false);

        var bid = Add<BidController>();
        var bidPanel = CbObject("bidPanel", bid.transform, false);
        CbSet(bid, "bidPanel", bidPanel);
        bid.timerText = CbPart<TextMeshProUGUI>("timerText", bidPanel.transform);
        for (int n = 1; n <= 13; n++)
        {
            int value = n;
            CbPart<Button>("Bid" + n, bidPanel.transform).onClick.AddListener(() => bid.OnClickBid(value));
        }

        // The score board slides in from above (y 747) and is shared by GameManager and FinishRound.
        var finish = Add<FinishRound>();
        var scoreBoard = CbObject("scoreBoardObj", finish.transform, false);
        ((RectTransform)scoreBoard.transform).anchoredPosition = new Vector2(0, 747);
        CbSet(manager, "scoreBoardObj", scoreBoard);
        CbSet(manager, "scoreBoardsTransform", scoreBoard.transform);
        CbSet(finish, "scoreBoardObj", scoreBoard);
        CbSet(finish, "rowParent", CbObject("Rows", scoreBoard.transform).transform);
        CbSet(finish, "crown", CbObject("crown", scoreBoard.transform, false));
        CbSet(finish, "winnerText", CbPart<TextMeshProUGUI>("winnerText", scoreBoard.transform));
        var row = Scenes.Prefab("Row");
        CbPart<TextMeshProUGUI>("Title", row.transform);
        for (int i = 0; i < 4; i++) CbPart<TextMeshProUGUI>("Seat" + i, row.transform);
        CbSet(finish, "rowPrefab", row);

        var signal = Add<CallBreak.GamePlay.SignalManager>();
        var indicator = new GameObject("SignalIndicator_Bg");
        CbPart<Image>("Signal", indicator.transform);
        CbPart<Text>("signalTxt", indicator.transform);
        CbPart<Text>("Latancy", indicator.transform);
        CbSet(signal, "PONG_TIMEINTERVAL", new List<int> { 0, 100, 200, 400, 800 });
        CbSet(signal, "NetworkPNGs", new List<Sprite> { new Sprite { name = "strong" }, new Sprite { name = "medium" }, new Sprite { name = "weak" } });
        CbSet(signal, "noNetworkImage", new Sprite { name = "noNetwork" });

        // The test sign-in panel connects to the game server on this machine.
        var signIn = Add<CallBreak.Socket.PlayerData>("SignInPanel");
        signIn.no_Of_Spot = CbPart<InputField>("no_Of_Spot", signIn.transform);
        signIn.totalRound = CbPart<InputField>("totalRound", signIn.transform);
        CbSet(signIn, "socketURL", CbServer);
    }
}
