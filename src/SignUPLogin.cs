/*
 * Serializable sign-up payload for the local player; its _id is what the table and join handlers
 * compare with to find or skip the local player.
 */
using UnityEngine;

[System.Serializable]
public class SPData
{
	public string userName;
	public string user_id;
	public string profilePic;
	public System.DateTime currentDate;
	public string dString;
	public string socketId;
	public SPFlags flags;
	public string seatIndex;
	public string pcount;
	public string tbId;
	public string token_color;
	public string gameType;
	public string rejoinID;
	public string con_id;
	public string user_team_name;
	public string oldTableId;
	public string _id;
	public string game_type_name;
	public System.Collections.Generic.List<string> rules;
}

[System.Serializable]
public class SPFlags
{
    public int _isRobot;
    public bool isAuto;
}
