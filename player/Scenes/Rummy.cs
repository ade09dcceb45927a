// Stands in for the Rummy scene of the rummy bundle (the table): what the scene holds and the code does not create itself.
// Objects are open placeholders (made through GameObject.Find and Transform.Find), so the children the code looks up by
// name are there. The seat slots follow the table size of the player data (no_of_spot): 2 uses seats 0 and 3 of "Users"
// (as the tutorial does), any other size the first slots.
using System.Collections.Generic;
using Rummy;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
    static readonly string[] RummyPngs = { "valid", "invalid", "green", "Cash_Win_Icon", "cash_heaps", "cash_heap_total", "opencard_Left", "opencard_Right", "strong", "medium", "weak", "offline" };

    static void BuildRummy()
    {
        Add<Rummy.GameManager>();
        // The connection and the shared values are kept across scene loads: this scene's own copies are new objects.
        var config = Add<ELDAVEXConfig>();
        config.gameObject.AddComponent<SocketHendler>();
        RummyOpen<SocketEventReceiver>();
        RummyOpen<SocketEventManager>();
        Add<GlobalClass>();
        RummyOpen<RummyGS>();
        RummyOpen<TimeManager>();
        RummyOpen<ErrorMessage>();
        // Sound on, as GameSettingsSound saves it on a first run.
        RummyOpen<RummySoundManager>().SoundOnOffCheck = 1;
        RummyOpen<Rummy.SignalManager>();
        GameObject.Find("SignalIndicator_Bg").transform.Find("Signal").GetComponent<Image>();

        var modes = RummyOpen<GameModeManager>();
        var signIn = modes.transform.Find("TempSignInScreen").gameObject;
        signIn.SetActive(false);
        modes.TempSignInScreen = signIn;
        foreach (var type in new[] { "f", "k", "l", "c" })
            for (int n = 1; n <= 13; n++) modes.AllCardSprite.Add(new Sprite { name = type + "-" + n });
        for (int n = 1; n <= 2; n++) modes.AllCardSprite.Add(new Sprite { name = "j-" + n });
        foreach (var png in RummyPngs) modes.PlayingPngs.Add(new Sprite { name = png });
        modes._Sprits.Add(new Sprite { name = "ic_rs" });
        modes.Preloader.Add(new Sprite { name = "preloader_00" });
        modes.AllPrefabs.AddRange(RummyPrefabs());

        // The table, under a canvas that maps its pixels to world units as a camera canvas does (0.01), so that
        // pointer drags (screen pixels to world units) reach the decks: seats, decks, the hand and the parents
        // the card code finds by name.
        var canvas = GameObject.Find("MainCanvas").transform;
        canvas.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        var users = canvas.Find("Users").gameObject;
        var seats = new List<Rummy.Player>();
        for (int i = 0; i < 6; i++)
        {
            var seat = users.transform.Find("Seat" + i);
            seat.localPosition = new Vector3(-300f + 120f * i, i == 0 ? -200f : 150f, 0f);
            // Children in the order the code reaches them by index.
            foreach (var path in new[] { "User_Seat/Avatar", "UserChips/ChipsIcon", "DropedView/Label", "DropedView/Bg", "DropedView/sitHere",
                "SecondTimer/Ring", "SecondTimer/Clock", "SecondTimer/Remaining", "SecondTimer/Total", "ChipsToCut/Bg/totalchips", "ChipsToCut/Bg/pointXchips" })
                seat.Find(path);
            seat.Find("Timer").gameObject.AddComponent<TimerAnim>();
            seats.Add(seat.gameObject.AddComponent<Rummy.Player>());
        }
        canvas.Find("CloseCard").localPosition = new Vector3(-100f, 0f, 0f);
        var hand = canvas.Find("MyCards");
        hand.localPosition = new Vector3(-500f, -300f, 0f);
        for (int i = 0; i < 13; i++) RummyCard(hand.Find("Card" + i), CardType.Normal);
        RummyCard(canvas.Find("ExtraCard"), CardType.Normal);
        foreach (var name in new[] { "GetPosition", "DiscardedCardParent", "PrefabGenerateParent", "GroupTypeParent" }) canvas.Find(name);

        RummyOpen<ITLIONGC>();
        RummyOpen<CardManager>();
        RummyOpen<CardAnimationController>();
        RummyOpen<PlayingUI>();
        RummyPanel<PlayingPopUp>();
        RummyOpen<Settings>();
        RummyPanel<GameInformation>();
        RummyPanel<GameSettingsSound>();
        var report = RummyPanel<ReportAProlem>();
        // The category dropdown's pick goes to the form, as the inspector joins it.
        report.transform.Find("IssueCategoryDropdown").gameObject.AddComponent<Dropdown>().onValueChanged.AddListener(_ => report.OnValueChangeOfCategory());
        RummyPanel<InviteFriend>();
        RummyOpen<AcceptOrReject>();
        RummyOpen<PreLoader>();
        var board = RummyPanel<WinningUi>();
        var cells = board.transform.Find("CenterContent/UserContent");
        for (int i = 0; i < 6; i++)
        {
            var cell = cells.Find("Cell" + i);
            var cards = cell.Find("DisplayCardArea");
            for (int c = 0; c < 14; c++) cards.Find("Card" + c).GetChild(0);
            cell.gameObject.AddComponent<ScoreBoardCell>();
        }
        RummyOpen<GameTutoriall>();
        // Its "How to play" button starts the tutorial: it reloads this scene in tutorial mode.
        RummyOpen<MainDashBoard>();
        GameObject.Find("Settings").GetComponent<RectTransform>().anchoredPosition = new Vector2(168f, 0f);
        // Popups and panels start hidden, as the code hides them (by scale).
        foreach (var name in new[] { "PlayingPopUpBg", "WinningUiBg", "GameInformationBg", "GameSettingsSoundBg", "ReportAProlemBg", "InviteFriendBg", "AcceptOrReject", "ErrorMessage" })
            GameObject.Find(name).transform.localScale = Vector3.zero;

        var table = canvas.Find("PlayerController").gameObject.AddComponent<PlayerController>();
        int size = int.TryParse(CallbackTarget.Instance?.signUpData?.no_of_spot, out var spots) ? spots : 6;
        table.playerList = size == 2 ? new List<Rummy.Player> { seats[0], seats[3] } : seats.GetRange(0, System.Math.Min(size, 6));
        table.wildCard = RummyCard(table.transform.Find("wildCard"), CardType.Wild).gameObject;
        table.openCard = RummyCard(table.transform.Find("openCard"), CardType.Open).gameObject;
        table.closeCard = RummyCard(table.transform.Find("closeCard"), CardType.Close).gameObject;
        table.finishCard = RummyCard(table.transform.Find("finishCard"), CardType.Finish).gameObject;
        table.openCard.transform.localPosition = new Vector3(100f, 0f, 0f);
        table.closeCard.transform.localPosition = new Vector3(-100f, 0f, 0f);
        table.finishCard.transform.localPosition = new Vector3(300f, 0f, 0f);
    }

    /// <summary>A singleton on an open root object named after its type.</summary>
    static T RummyOpen<T>() where T : Component => GameObject.Find(typeof(T).Name).AddComponent<T>();

    /// <summary>A panel on its own open background (the code shows and hides both).</summary>
    static T RummyPanel<T>() where T : Component => GameObject.Find(typeof(T).Name + "Bg").transform.Find(typeof(T).Name).gameObject.AddComponent<T>();

    /// <summary>A card slot: the wild marker as child 0, the selection highlight, an image, a canvas and its CardController.</summary>
    static CardController RummyCard(Transform slot, CardType type)
    {
        slot.Find("wild");
        slot.Find("selctedCardHighlight").GetComponent<Image>();
        slot.gameObject.AddComponent<Image>();
        slot.gameObject.AddComponent<Canvas>();
        var card = slot.gameObject.AddComponent<CardController>();
        card._cardtype = type;
        return card;
    }

    static IEnumerable<GameObject> RummyPrefabs()
    {
        GameObject Prefab(string name, params string[] children)
        {
            var go = StandIn.Scenes.Prefab(name);
            go.AddComponent<Image>();
            foreach (var path in children)
            {
                var parent = go.transform;
                foreach (var part in path.Split('/'))
                {
                    var next = parent.Find(part);
                    if (next == null)
                    {
                        next = new GameObject(part).transform;
                        next.SetParent(parent, false);
                        next.gameObject.AddComponent<Image>();
                        next.gameObject.AddComponent<Text>();
                    }
                    parent = next;
                }
            }
            return go;
        }
        yield return Prefab("CardBack", "wild");
        yield return Prefab("DicardedCard", "card");
        yield return Prefab("GroupTypeBg");
        foreach (var kind in new[] { "GroupType_Pure", "GroupType_Impure", "GroupType_set", "GroupType_Invalid" })
            yield return Prefab(kind, "validInvalidIcon", "TxtBg/Label");
        var anim = Prefab("WinningAnim");
        anim.AddComponent<Animator>();
        yield return anim;
        yield return Prefab("TempChipsToCut", "Bg/totalchips", "Bg/pointXchips");
        yield return Prefab("TotalChipsToAdd", "Bg/totalchips", "Bg/pointXchips");
        yield return Prefab("HandBg");
        yield return Prefab("GreenGlow");
        yield return Prefab("bottomLine");
    }
}
