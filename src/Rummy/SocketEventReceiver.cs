// Rummy's message dispatcher: hands each server message from SocketHendler.OnSocketResponse to its handler by "en".
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Rummy
{
    /// <summary>
    /// Routes each decrypted server message ({"en": name, "data": {...}}) to the handler of that
    /// event. Lobby replies are handled at once. Table messages that come before the table scene
    /// has seated the players are queued in GameManager.RemainingEventList, which
    /// PlayerController.Start replays through ReceiveData. A reply carries the name of the
    /// request it answers; the table's own pushes (round timer RTS, boot CBV, toss TOSS, dealer
    /// and wild card DWC, my cards SMC, secondary timer USTS, timeout UTO, playing cash UPC) are
    /// named here, as the code names none of them.
    ///
    /// The answer to the sign-up (or to a lobby table request: FTAJ, FTAJC, FTAJPM, CPT, or to a
    /// switch of table, SWTL) carries the joined table; its "data" holds:
    /// _id, table_name, theme, bv, tst, pi (one entry per seat, {} for an empty seat, each
    /// as a "JT" player), and when they apply pt (pool points, or number of deals), prize,
    /// round, next, maxbv, private (1 for a private table) and creator (its creator's uid).
    /// The rest of "data" is what a rejoin needs (see PlayerController.ManageTableState).
    /// </summary>
    public class SocketEventReceiver : MonoBehaviour
    {
        public static SocketEventReceiver Inst;

        void Awake()
        {
            Inst = this;
        }

        void OnEnable()
        {
            SocketHendler.OnSocketResponse += ReceiveData;
        }

        void OnDisable()
        {
            SocketHendler.OnSocketResponse -= ReceiveData;
        }

        internal void ReceiveData(JSONObject message)
        {
            string en = message.GetField("en").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            JSONObject data = message.GetField("data");
            Debug.Log("<color=green>RECEIVE : </color>" + en + " : " + message.Print());

            switch (en)
            {
                case "SignUp":
                case "FTAJ":
                case "FTAJC":
                case "FTAJPM":
                case "CPT":
                case "SWTL":
                    OnTableInfo(message);
                    return;
                case "DGS":
                    Setting.Inst.SetSoundAndVibration(data);
                    return;
                case "MP":
                    ProfileController.Inst.OpenProfileScreen(data);
                    return;
                case "GAB":
                    WalletScreen.Inst.OpenWalletDataScreen(data);
                    return;
                case "LB":
                    LeaderBoard.Inst.SetLearderBoardData(data);
                    return;
                case "CFDB":
                    DailyBouns.Inst.ReceiveDataDailyBonus(data);
                    return;
                case "CDB":
                    DailyBonusSpinner.Inst.SpinnerOpen(data);
                    return;
                case "GPTC":
                case "GPTCL":
                    SelectGame.Inst.SelectGameDataHere(data);
                    return;
                case "SINV":
                    AcceptOrReject.Inst.SetDataOfinviteFriend(data);
                    return;
            }

            if (!GameManager.Inst.IsTableUp())
            {
                GameManager.Inst.RemainingEventList.Add(message);
                return;
            }

            switch (en)
            {
                case "JT":
                    OnJoinTable(data);
                    break;
                case "RTS":
                    GameManager.Inst._tableStatus = "RoundTimerStarted";
                    TimeManager.Inst.StartNewRoundTimer(int.Parse(Value(data, "Timer")));
                    break;
                case "CBV":
                    GameManager.Inst._tableStatus = "StartDealingCard";
                    PlayerController.Inst.CollectBootValue(data);
                    break;
                case "TOSS":
                    GameManager.Inst._tableStatus = "StartDealingCard";
                    PlayerController.Inst.ShowTossCards(data);
                    break;
                case "DWC":
                    GameManager.Inst._tableStatus = "CardsDealt";
                    CardManager.Inst.ShowDealerAndWildCard(data);
                    break;
                case "SMC":
                    GameManager.Inst._tableStatus = "CardsDealt";
                    PlayerController.Inst.SetCardAndStartGame(data);
                    break;
                case "UTS":
                    GameManager.Inst._tableStatus = "RoundStarted";
                    PlayerController.Inst.SetAndStartUserTurn(data);
                    break;
                case "USTS":
                    PlayerController.Inst.SetAndStartSecondaryTimer(data);
                    break;
                case "UTO":
                    CardManager.Inst.OnReceiveUserTimeOut(data);
                    break;
                case "PFCD":
                    CardManager.Inst.OnReceivePickCardFromCloseDeck(data);
                    break;
                case "PFOD":
                    CardManager.Inst.OnReceivePickCardFromOpenDeck(data);
                    break;
                case "DSCRD":
                    CardManager.Inst.OnReceiveDiscardCard(data);
                    break;
                case "DC":
                    CardManager.Inst.OnReceiveDicardedCard(data);
                    break;
                case "FNS":
                    GameManager.Inst._tableStatus = "Finished";
                    CardManager.Inst.OnReceiveFinishCard(data);
                    break;
                case "DECL":
                    CardManager.Inst.OnReceiveDeclare(data);
                    break;
                case "INDECL":
                    PlayerController.Inst.OnInvalidDeclare(data);
                    break;
                case "DRC":
                    PlayerController.Inst.OnReceiveUserDrop(data);
                    break;
                case "LT":
                    PlayerController.Inst.OnReceiveLeaveTable(data);
                    break;
                case "STNDUP":
                    PlayerController.Inst.OnReceiveUserStandUp(data);
                    break;
                case "JNBK":
                    PlayerController.Inst.OnReceiveJoinBack(data);
                    // The one who sits down again gets the whole table, and is seated anew from it.
                    if (data.HasField("pi"))
                    {
                        PlayerController.Inst.SitUserOnExistingTable(message);
                    }
                    break;
                case "UPC":
                    PlayerController.Inst.UpdateUserPlayingCash(data);
                    break;
                case "UTC":
                    PlayerController.Inst.UpdateUserChipsOnTable(data);
                    break;
                case "WD":
                    GameManager.Inst._tableStatus = Value(data, "tst");
                    GameManager.Inst.RoundStatus = GameManager.Inst._tableStatus.Equals("roundWinnerDeclared") ? "newround" : "newgame";
                    StartCoroutine(WinningUi.Inst.OnReceiveWinningData(data, "WinningData"));
                    break;
                case "LASTDEAL":
                    StartCoroutine(WinningUi.Inst.OnReceiveWinningData(data, "LastDeal"));
                    break;
                case "GBL":
                    InviteFriend.Inst.SetInviteFriendData(data);
                    break;
                case "SWINF":
                    Settings.Inst.OnReceiveSwitchTableInfo(data);
                    break;
                case "REFRESH":
                    Settings.Inst.OnReceiveRefreshGame(data);
                    break;
                case "GPTI":
                    GameInformation.Inst.SetImformation(data);
                    break;
                case "RPD":
                    ReportAProlem.Inst.SetReport(data);
                    break;
                case "GS":
                    GameSettingsSound.Inst.SetSound(data);
                    GameSettingsSound.Inst.OpenUi(Vector3.one);
                    break;
                default:
                    Debug.Log("No handler for event " + en);
                    break;
            }
        }

        /// <summary>
        /// The joined table: stores it, and brings up the table scene; when the table is already
        /// up, enters it anew on cleared seats if no round is under way, else rebuilds it as on a
        /// rejoin. The tutorial keeps its own table.
        /// </summary>
        void OnTableInfo(JSONObject message)
        {
            JSONObject data = message.GetField("data");
            GameManager manager = GameManager.Inst;

            // The tutorial plays its own table: a table the server answers with does not replace it.
            if (manager._gameMode == GameModeType.Tutorial)
            {
                return;
            }
            manager._gameMode = GameModeType.Normal;

            TableInfo table = new TableInfo();
            table.TableId = Value(data, "_id");
            table.TableName = Value(data, "table_name");
            table.TableTheme = Value(data, "theme");
            table.BootValue = double.Parse(Value(data, "bv"), CultureInfo.InvariantCulture);
            if (data.HasField("prize"))
            {
                table._poolRummyPrizeValue = double.Parse(Value(data, "prize"), CultureInfo.InvariantCulture);
            }
            if (data.HasField("next"))
            {
                table.RaiseNextValue = float.Parse(Value(data, "next"), CultureInfo.InvariantCulture);
            }
            if (data.HasField("maxbv"))
            {
                table.RaiseMaxValue = float.Parse(Value(data, "maxbv"), CultureInfo.InvariantCulture);
            }
            manager._tableInfo = table;

            if (data.HasField("pt"))
            {
                if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY))
                {
                    manager.poolRummyPoint = int.Parse(Value(data, "pt"));
                }
                else if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY))
                {
                    manager.numberOfDeals = Value(data, "pt");
                }
            }
            if (data.HasField("round"))
            {
                manager.PlayingTableRound = Value(data, "round");
            }
            manager.IsPrivateTable = data.HasField("private") ? int.Parse(Value(data, "private")) : 0;
            manager.TableCreater = data.HasField("creator") ? Value(data, "creator") : "";
            manager._tableStatus = Value(data, "tst");
            manager.SetMySeatIndex(data);
            manager.GetTableInfo = message;

            if (manager.IsTableUp())
            {
                // A table with no round under way is entered anew (which sets the bet value); one
                // under way is rebuilt.
                if (manager._tableStatus.Equals(""))
                {
                    manager.ResetPlayingForNewRound();
                    PlayerController.Inst.ResetSitOnExistingTable();
                    PlayerController.Inst.SitUserOnNewTable();
                }
                else
                {
                    PlayingUI.Inst.SetTableBetValue(table.BootValue, table.TableName);
                    PlayerController.Inst.SitUserOnExistingTable(message);
                }
                return;
            }
            // A table with a round under way is built from the whole message, as on a rejoin.
            manager.isFromRejoin = !manager._tableStatus.Equals("");
            manager.isSitOnTable = false;
            if (PlayerController.Inst == null)
            {
                SceneManager.LoadScene("Rummy");
            }
        }

        /// <summary>
        /// A player sits down: counts them in if they were not seated yet and their seat is free
        /// (a taken seat refuses them), then seats them.
        /// </summary>
        void OnJoinTable(JSONObject data)
        {
            string uid = Value(data, "uid");
            int si = int.Parse(Value(data, "si"));
            if (PlayerController.Inst.playerList.Find(x => x._seatStatus.Equals(SeatStatus.Allowed) && uid.Equals(x._playerDetails.userId)) == null
                && PlayerController.Inst.playerList.Find(x => x._seatStatus.Equals(SeatStatus.Empty) && x.playerSitedWithIndex == si) != null)
            {
                GameManager.Inst.AvailablePlayer++;
            }
            PlayerController.Inst.SetAndSitPlayerOnTable(data);
        }

        static string Value(JSONObject data, string key)
        {
            return data.GetField(key).ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
        }
    }
}
