/*
 * Plain data holders for a match and its players. The constructors set zeros, empty strings, an
 * empty player list and status true, so a fresh instance has no null fields.
 */
using System.Collections.Generic;

public class PlayerInfo {
    public int index;
    public bool status;
    public int id;
    public string name;
    public string profile_pic;
    public string profile_pro;
    public string profile_level;

    public PlayerInfo() {
        index = 0;
        status = true;
        id = 0;
        name = "";
        profile_pic = "";
        profile_pro = "";
        profile_level = "";
    }
}

public class MatchDetail {
    public int total_player;
    public int Player_index;
    public int Player_id;
    public List<PlayerInfo> player_info;

    public MatchDetail() {
        total_player = 0;
        Player_index = 0;
        Player_id = 0;
        player_info = new List<PlayerInfo>();
    }
}
