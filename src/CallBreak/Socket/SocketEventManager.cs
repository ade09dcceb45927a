/*
 * Builds the outgoing socket messages for the card game. Each method returns a JSONObject shaped
 * as {"en": event name, "data": {...}} and sends nothing itself. Some methods take every value as
 * an argument. LeaveTable, CardPick and ShowRoundScore instead read the user id and table id from
 * EventManager, so they only work after the SIGNUP and GAME_TABLE_INFO replies have been stored
 * there. The shared instance is reached through the static Instance field.
 */
using UnityEngine;
using CallBreak.Socket;
using CallBreak.GamePlay;

namespace CallBreak.Socket
{
    public class SocketEventManager : MonoBehaviour
    {
        public static SocketEventManager Instance;
        private void Awake()
        {
            // The first instance to wake becomes the shared one. A later duplicate destroys only
            // this component and leaves its GameObject in place.
            if(Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(this);
            }
        }

        #region Sender
        /// <summary>
        /// This function is used to make sure socket connetion exits or not
        /// </summary>
        /// <returns>HEARTBEAT event</returns>
        internal JSONObject HeartBeat(int id)
        {
            // The id travels back in the reply, and the receiver passes replies whose id is not 0
            // on to SignalManager.
            JSONObject data = new JSONObject();
            JSONObject jSONObjectData = new JSONObject();

            data.AddField("en", CallbreakEvents.HEARTBEAT.ToString());
            jSONObjectData.AddField("id", id);

            data.AddField("data", jSONObjectData);

            return data;
        }

        /// <summary>
        /// As name suggest. 1st event to call when user enter main scene
        /// </summary>
        internal JSONObject SignUp(int userid, string username, int maxseat, int totalRound
                                    , string profileURL,bool IsReconnection, string uToken)
        {
            Debug.Log("SignUp");
            JSONObject data = new JSONObject();
            JSONObject jSONObjectData = new JSONObject();

            // Event names are the CallbreakEvents member names as text, which the receiver parses
            // back with Enum.Parse, so renaming a member changes the wire protocol.
            data.AddField("en", CallbreakEvents.SIGNUP.ToString());
            jSONObjectData.AddField("userId", userid);
            jSONObjectData.AddField("userName", username);
            jSONObjectData.AddField("maxSeat", maxseat);
            // The winning amount and entry fee are fixed numbers rather than arguments, so every
            // sign-up sends the same values.
            jSONObjectData.AddField("winning_amount", 30); // HardCode
            jSONObjectData.AddField("entry_fee", 15); // HardCode
            jSONObjectData.AddField("totalRound", totalRound);
            jSONObjectData.AddField("profileURL", profileURL);
            jSONObjectData.AddField("utoken", uToken);
            jSONObjectData.AddField("reconnection", IsReconnection);

            data.AddField("data",jSONObjectData);

            return data;
        }

        /// <summary>
        /// When user select bid, bid event is sent to server
        /// </summary>
        internal JSONObject UserBid(int bid, string _id,int seatIndex)
        {
            JSONObject data = new JSONObject();
            JSONObject jSONObjectData = new JSONObject();

            data.AddField("en", CallbreakEvents.USER_BID.ToString());
            jSONObjectData.AddField("bid",bid);
            // The id string passed in as _id is sent under the key "userId".
            jSONObjectData.AddField("userId", _id);
            jSONObjectData.AddField("seatIndex",seatIndex);

            data.AddField("data", jSONObjectData);

            return data;
        }

        /// <summary>
        /// User want to leave table
        /// </summary>
        internal JSONObject LeaveTable()
        {
            JSONObject data = new JSONObject();
            JSONObject jSONObjectData = new JSONObject();

            data.AddField("en", CallbreakEvents.LEAVE_TABLE.ToString());
            // The seat index here is looked up from the player's _id through GameController,
            // whereas CardPick sends ThisPlayer.PlayerIndex directly.
            jSONObjectData.AddField("_id", EventManager.Instance.signup.userData._id);
            jSONObjectData.AddField("seatIndex",GameController.Instance.GetSeatIndex(EventManager.Instance.signup.userData._id));
            jSONObjectData.AddField("userId", EventManager.Instance.signup.userData.userId);
            jSONObjectData.AddField("tableId", EventManager.Instance.game_table_info.data.tableId);

            data.AddField("data", jSONObjectData);

            return data;
        }

        /// <summary>
        /// User pick a card to throw card
        /// </summary>
        internal JSONObject CardPick(string card)
        {
            JSONObject data = new JSONObject();
            JSONObject jSONObjectData = new JSONObject();

            data.AddField("en", CallbreakEvents.USER_THROW_CARD.ToString());
            jSONObjectData.AddField("_id", EventManager.Instance.signup.userData._id);
            jSONObjectData.AddField("tableId", EventManager.Instance.game_table_info.data.tableId);
            jSONObjectData.AddField("card", card);
            jSONObjectData.AddField("seatIndex", GameController.Instance.ThisPlayer.PlayerIndex);
            data.AddField("data", jSONObjectData);

            return data;
        }

        internal JSONObject ShowRoundScore()
        {
            JSONObject data = new JSONObject();
            JSONObject jSONObjectData = new JSONObject();

            data.AddField("en", CallbreakEvents.SHOW_SCORE_BOARD.ToString());
            // Only the table id is sent. The receiver handles the SHOW_SCORE_BOARD reply either as
            // a plain message or as a full score board.
            jSONObjectData.AddField("tableId", EventManager.Instance.game_table_info.data.tableId);
            data.AddField("data", jSONObjectData);

            return data;
        }

        internal JSONObject LeaveRoom()
        {
            JSONObject data = new JSONObject();
            JSONObject jSONObjectData = new JSONObject();

            data.AddField("en", CallbreakEvents.LEAVE_ROOM.ToString());
            // The data object is empty but still present, keeping the same two top-level keys as
            // the other messages.
            data.AddField("data", jSONObjectData);

            return data;
        }

        #endregion
    }
}
