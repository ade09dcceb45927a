/*
 * Holds payload classes for socket events, each wrapped in a Get...Data class with a data field. A
 * few wrappers also act on their payload: GetJTData spawns a joining player, GetRTSData starts the
 * countdown once the local player has a seat, and GetRUData removes a player by seat. These
 * methods read the payload from the shared copy held by EventManager.Instance.
 */
using System.Runtime.ExceptionServices;
using UnityEngine;

[System.Serializable]
public class JTData
{
    public string _id;
    public string userName;
    public string profilePic;
    public int seatIndex;
    public int TCount;
}

[System.Serializable]
public class GetJTData
{
    public JTData data;
    public GetJTData()
    {
        data = new JTData();
    }

    /// <summary>
    /// A player is generated only when the stored payload's _id differs from the local player's
    /// sign-up _id, so the local player is never spawned by this event; the score is passed as 0.
    /// </summary>
    public void JT_DATA_SET(JSONObject data)
    {
        var getJTData = EventManager.Instance.getJTData;
        int seatIndex = getJTData.data.seatIndex;
        // The raw data field of the incoming JSON is passed on alongside the typed values.
        JSONObject playerInfoArray = data.GetField("data");

        if (getJTData.data._id != EventManager.Instance.getSPData.data._id)
        {
            string userName = getJTData.data.userName;
            string profilePic = getJTData.data.profilePic;
            int seatIndx = getJTData.data.seatIndex;
            string userID = getJTData.data._id;
            int TCount = getJTData.data.TCount;
            SocketEventReceiverPlaying.Inst.GenerateJointPlayer(playerInfoArray, userName, profilePic, seatIndx, TCount, userID, 0);
        }

        Debug.Log(" <<< Seat Index Match Making " + seatIndex + " >>>");
    }
}

[System.Serializable]
public class KUKData
{
	public int token;
	public int seatIndex;
}

[System.Serializable]
public class GetKUKData
{
	public KUKData data;
}

[System.Serializable]
public class LTData
{
	public int seatIndex;
	public string userId;
	public bool isLeft;
}

[System.Serializable]
public class GetLTData
{
	public LTData data;
}

[System.Serializable]
public class MUTData
{
    public int seatIndex;
    public int diceValue;
    public int token;
}

[System.Serializable]
public class GetMUTData
{
    public MUTData data;
}

[System.Serializable]
public class RCData
{
	public int seatIndex;
	public int ak_si;
	public int diceValue;
}

[System.Serializable]
public class GetRCData
{
	public RCData data;
}

public class RJT_GTIUserInf
{
    public string sp_gift;
}

public class RJT_GTILeavePlayer
{
    public int seatIndex;
    public int score;
}

public class RJT_GTIGameTimer
{
    public double remainingTimer;
}

public class RJT_GTIData
{
    public string _id;
    public int activePlayer;
    public string gameType;
    public int maxSeat;
    public int currentTurnIndex;
    public string tableStatus;
    public int bootValue;
    public System.Collections.Generic.List<RJT_GTILeavePlayer> leave_players;
    public RJT_GTIGameTimer gameTimer;
    public int seatIndex;
    public string userId;
    public string r_status;
	public int uldv;
	public int tt;
	public bool isAuto;
	public bool partner_left;
	public int Timer;
}

public class GetRJT_GTIData
{
    public RJT_GTIData data;
}

[System.Serializable]
public class RTSData
{
    public int rts;
    public int totalTime;
    public int cbDelay;
}

[System.Serializable]
public class GetRTSData
{
	public RTSData data;

	public void RTS_Data_Set()
	{
		var getRTSData = EventManager.Instance.getRTSData;
		UnityEngine.Debug.Log("RTS Time::" + getRTSData.data.rts);

		// A Player_Seat of -1 is treated as no seat yet; in that case the loading screen stays and
		// no countdown starts.
		if(GS.Inst.userinfo.Player_Seat != -1)
		{
            LudoLoading.Inst.CloseL();
            UIManager.Inst.CountDownStart();
		}
	}
}

[System.Serializable]
public class RUData
{
    public int seatIndex;

}
[System.Serializable]
public class GetRUData
{
    public RUData data;

    /// <summary>
    /// Removes the seat named in the shared RU payload from the Ludo match.
    /// </summary>
    public void RejectUser()
    {
        var getRUData = EventManager.Instance.getRUData;
        LudoMatchController.Inst.RemovePlayerWhenDisconnect(getRUData.data.seatIndex, false);
    }
}

[System.Serializable]
public class ReMatchData
{
    public bool rematch;
}
[System.Serializable]
public class GetReMatchData
{
    public ReMatchData data;
}
