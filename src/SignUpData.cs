using System;

/// <summary>
/// The player's data that the native app hands over as JSON (CallbackTarget): which game to open, where its
/// bundle and server are, and who is playing.
/// </summary>
[Serializable]
public class SignUpData
{
    public string asset_path;
    public string game_type_name;
    public string socketURL;
    public string user_id;
    public string user_name;
    public string user_avatar;
    public string no_of_spot;
    public string total_round;
    public string utoken;
    public string winning_amount;
    public string entry_fee;
    public string con_id;
    public string user_team_name;
    public string contest_timer;
    public string play_with_friend;
    public string game_play_code;
    public string is_creator;
    public string other_game_data;
    public string game_mode;
}
