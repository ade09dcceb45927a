// Rummy's request builder: the messages the client sends to the game server.
using System.Collections.Generic;
using UnityEngine;

namespace Rummy
{
    /// <summary>
    /// Builds each request as {"en": name, "data": {...}}, the form CardManager.SetDeclareList
    /// gives DECL; SocketHendler.SendData sends it as the text of a "req" event.
    /// </summary>
    public class SocketEventManager : MonoBehaviour
    {
        public static SocketEventManager Inst;

        void Awake()
        {
            Inst = this;
        }

        JSONObject Request(string en, JSONObject data)
        {
            JSONObject obj = new JSONObject();
            obj.AddField("en", en);
            obj.AddField("data", data);
            return obj;
        }

        JSONObject Request(string en)
        {
            return Request(en, new JSONObject(JSONObject.Type.OBJECT));
        }

        #region Lobby
        internal JSONObject SignUp(string gameMode, string userId, string userName, string utoken, int retry, bool isReconnect)
        {
            JSONObject data = new JSONObject();
            data.AddField("game_mode", gameMode);
            data.AddField("user_id", userId);
            data.AddField("user_name", userName);
            data.AddField("utoken", utoken);
            data.AddField("retry", retry);
            data.AddField("reconnect", isReconnect);
            return Request("SignUp", data);
        }

        /// <summary>Asks for the stored sound and vibration settings.</summary>
        internal JSONObject DGS()
        {
            return Request("DGS");
        }

        /// <summary>Changes one setting: "Sound" or "vibrate", 0 or 1.</summary>
        internal JSONObject CGS(string setting, int value)
        {
            JSONObject data = new JSONObject();
            data.AddField(setting, value);
            return Request("CGS", data);
        }

        /// <summary>Asks for my profile.</summary>
        internal JSONObject MP()
        {
            return Request("MP");
        }

        internal JSONObject LOGOUT()
        {
            return Request("LOGOUT");
        }

        /// <summary>Updates my name and picture.</summary>
        internal JSONObject UUN(string userName, string profilePicture)
        {
            JSONObject data = new JSONObject();
            data.AddField("un", userName);
            data.AddField("pp", profilePicture);
            return Request("UUN", data);
        }

        /// <summary>Asks for my account balances.</summary>
        internal JSONObject GAB()
        {
            return Request("GAB");
        }

        /// <summary>Asks for the "friend" or "global" leaderboard.</summary>
        internal JSONObject LB(string type)
        {
            JSONObject data = new JSONObject();
            data.AddField("type", type);
            return Request("LB", data);
        }

        /// <summary>Asks for the daily bonus calendar.</summary>
        internal JSONObject CFDB()
        {
            return Request("CFDB");
        }

        /// <summary>Collects today's daily bonus.</summary>
        internal JSONObject CDB()
        {
            return Request("CDB");
        }

        /// <summary>Reports the slot the bonus spinner stopped on.</summary>
        internal JSONObject GSR(int result)
        {
            JSONObject data = new JSONObject();
            data.AddField("result", result);
            return Request("GSR", data);
        }

        /// <summary>Invites the friends with these ids to my table.</summary>
        internal JSONObject SINV(JSONObject ids)
        {
            JSONObject data = new JSONObject();
            data.AddField("ids", ids);
            return Request("SINV", data);
        }

        internal JSONObject ACINV(string inviteId)
        {
            JSONObject data = new JSONObject();
            data.AddField("_id", inviteId);
            return Request("ACINV", data);
        }

        internal JSONObject RJINV(string inviteId)
        {
            JSONObject data = new JSONObject();
            data.AddField("_id", inviteId);
            return Request("RJINV", data);
        }

        /// <summary>Asks for the points tables of a mode ("cash" or "practice") and seat count.</summary>
        internal JSONObject GPTC(string mode, int maxSeat)
        {
            JSONObject data = new JSONObject();
            data.AddField("mode", mode);
            data.AddField("ms", maxSeat);
            return Request("GPTC", data);
        }

        /// <summary>Asks for the pool tables of a mode ("cash" or "practice") and seat count.</summary>
        internal JSONObject GPTCL(string mode, int maxSeat)
        {
            JSONObject data = new JSONObject();
            data.AddField("mode", mode);
            data.AddField("ms", maxSeat);
            return Request("GPTCL", data);
        }

        /// <summary>Finds a practice points table of the category and joins it.</summary>
        internal JSONObject FTAJ(string theme, string catid)
        {
            JSONObject data = new JSONObject();
            data.AddField("theme", theme);
            data.AddField("catid", catid);
            return Request("FTAJ", data);
        }

        /// <summary>Finds a cash points table of the category and joins it.</summary>
        internal JSONObject FTAJC(string theme, string catid)
        {
            JSONObject data = new JSONObject();
            data.AddField("theme", theme);
            data.AddField("catid", catid);
            return Request("FTAJC", data);
        }

        /// <summary>Finds a practice pool table (101 or 201) of the category and joins it.</summary>
        internal JSONObject FTAJPM(string theme, int pool, string catid)
        {
            JSONObject data = new JSONObject();
            data.AddField("theme", theme);
            data.AddField("pt", pool);
            data.AddField("catid", catid);
            return Request("FTAJPM", data);
        }

        /// <summary>Creates a private table: game type "Classic" (points) or "Pool" with its pool ("" for points).</summary>
        internal JSONObject CPT(string gameType, string catid, string theme, string pool)
        {
            JSONObject data = new JSONObject();
            data.AddField("gt", gameType);
            data.AddField("catid", catid);
            data.AddField("theme", theme);
            data.AddField("pt", pool);
            return Request("CPT", data);
        }
        #endregion

        #region Table
        /// <summary>Asks for the friend list to invite to this table.</summary>
        internal JSONObject GBL()
        {
            return Request("GBL");
        }

        /// <summary>Sits down again on the seat with this index.</summary>
        internal JSONObject JNBK(int seatIndex)
        {
            JSONObject data = new JSONObject();
            data.AddField("si", seatIndex);
            return Request("JNBK", data);
        }

        /// <summary>Leaves the table.</summary>
        internal JSONObject LT()
        {
            return Request("LT");
        }

        /// <summary>Picks from the closed deck.</summary>
        internal JSONObject PFCD()
        {
            return Request("PFCD");
        }

        /// <summary>Picks from the open deck.</summary>
        internal JSONObject PFOD()
        {
            return Request("PFOD");
        }

        /// <summary>Discards the card with this name ("type-number-deck").</summary>
        internal JSONObject DSCRD(string card)
        {
            JSONObject data = new JSONObject();
            data.AddField("card", card);
            return Request("DSCRD", data);
        }

        /// <summary>Finishes with this card in the finish slot.</summary>
        internal JSONObject FNS(string card)
        {
            JSONObject data = new JSONObject();
            data.AddField("card", card);
            return Request("FNS", data);
        }

        /// <summary>Asks for the discarded cards of the round.</summary>
        internal JSONObject DC()
        {
            return Request("DC");
        }

        /// <summary>Drops out of the round.</summary>
        internal JSONObject DRC()
        {
            return Request("DRC");
        }

        /// <summary>
        /// Saves my hand's groups as card names, the same "gCards" a rejoin gives back.
        /// </summary>
        internal JSONObject SCD(List<List<CardController>> groups)
        {
            JSONObject gCards = new JSONObject(JSONObject.Type.ARRAY);
            for (int i = 0; i < groups.Count; i++)
            {
                JSONObject group = new JSONObject(JSONObject.Type.ARRAY);
                for (int j = 0; j < groups[i].Count; j++)
                {
                    group.Add(groups[i][j].name);
                }
                gCards.Add(group);
            }
            JSONObject data = new JSONObject();
            data.AddField("gCards", gCards);
            return Request("SCD", data);
        }

        /// <summary>Uses the one sort of the round.</summary>
        internal JSONObject SORT()
        {
            return Request("SORT");
        }

        /// <summary>Stands up and watches.</summary>
        internal JSONObject STNDUP()
        {
            return Request("STNDUP");
        }

        /// <summary>Switches to another table.</summary>
        internal JSONObject SWTL()
        {
            return Request("SWTL");
        }

        /// <summary>Asks what switching table would cost in chips.</summary>
        internal JSONObject SWINF()
        {
            return Request("SWINF");
        }

        /// <summary>Asks for the table's game information.</summary>
        internal JSONObject GPTI()
        {
            return Request("GPTI");
        }

        /// <summary>Asks for the report-a-problem categories.</summary>
        internal JSONObject RPD()
        {
            return Request("RPD");
        }

        /// <summary>Asks for the in-game sound and vibration settings.</summary>
        internal JSONObject GS()
        {
            return Request("GS");
        }

        /// <summary>Asks for the result of the last deal.</summary>
        internal JSONObject LASTDEAL()
        {
            return Request("LASTDEAL");
        }

        /// <summary>Refreshes the table: my hand goes back to one group.</summary>
        internal JSONObject REFRESH()
        {
            return Request("REFRESH");
        }

        /// <summary>Reports a problem of a category with a comment.</summary>
        internal JSONObject RAP(string category, string msg)
        {
            JSONObject data = new JSONObject();
            data.AddField("category", category);
            data.AddField("msg", msg);
            return Request("RAP", data);
        }
        #endregion
    }
}
