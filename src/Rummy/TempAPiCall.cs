/*
 * Test screen that creates a game through the create-game web service and then joins it over the
 * socket. SendBtnClick copies the form fields and dropdown choices into a Root request, and
 * createGameRequest posts it as JSON. On a successful reply it stores the returned utoken, with
 * the user id, name and game mode, in the profile and in signUpData before sending a SignUp
 * message. The two ValueChange handlers keep the dependent dropdown and texts in step with the
 * chosen mode and raise minimum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
/// <summary>
/// ToString returns the raw data string, or null if it was never set.
/// </summary>
[System.Serializable]
public class RummyResponseData
{
    public string data;

    public override string ToString()
    {
        return data;
    }
}

public class TempAPiCall : MonoBehaviour
{
    public static TempAPiCall Inst;
    public Root data_of_roots;
    public RaiseDetail raiseDetail;

    [SerializeField] InputField UserId, EntryFee, ConnectionId, DistAmt, UserName;
    public Dropdown NoOfSpot,GameMode,GameSubType,RaiseModeMin;
    [SerializeField]
    Text Max, Raise;
    // The create-game service; the scene points it at the game server.
    [SerializeField] string createGameURL = "http://203.0.113.10/otherGamesApi/createGameRequest.php";

    WWWForm from;

    internal string Username, Userid, utoken, Game_Mode, game_mode_subtype;
    byte[] rawFromData;

    void Awake()
    {
        Inst = this;
    }

    public void SendBtnClick()
    {
        // All five text inputs are required; if any one is empty, the click is ignored without
        // feedback.
        if (string.IsNullOrEmpty(UserId.text) || string.IsNullOrEmpty(EntryFee.text) || string.IsNullOrEmpty(ConnectionId.text) || string.IsNullOrEmpty(DistAmt.text) || string.IsNullOrEmpty(UserName.text))
        {
            return;
        }
        
        data_of_roots.user_id = UserId.text;
        data_of_roots.entry_fee = EntryFee.text;
        data_of_roots.con_id = ConnectionId.text;
        data_of_roots.dist_amt = DistAmt.text;
        data_of_roots.display_name = UserName.text;
        Username = UserName.text;
        Userid = UserId.text;
        // Dropdowns supply their visible option text, not the index, so the server receives labels
        // such as "Pool" or "101".
        Game_Mode = GameMode.options[GameMode.value].text;
        game_mode_subtype = GameSubType.options[GameSubType.value].text;
        data_of_roots.no_of_spot = NoOfSpot.options[NoOfSpot.value].text;
        data_of_roots.game_mode = GameMode.options[GameMode.value].text;
        data_of_roots.game_mode_sub_type = GameSubType.options[GameSubType.value].text;
       
        raiseDetail.min = RaiseModeMin.options[RaiseModeMin.value].text;
        raiseDetail.max =  Max.text;
        raiseDetail.raise = Raise.text;
        data_of_roots.raise_detail = raiseDetail;
        StartCoroutine(createGameRequest());
    }

    public IEnumerator createGameRequest()
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        string jsonText = JsonUtility.ToJson(data_of_roots);
        Debug.Log(jsonText);
        // Encoding.ASCII replaces any character outside ASCII in names or amounts with '?' before
        // sending.
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(jsonText.ToCharArray());

        WWW www = new WWW(createGameURL, bytes, headers);
        yield return www;

        string responeData = "";
        if (string.IsNullOrEmpty(www.error))
        {
            responeData = www.text;
            Debug.Log(responeData);
        JSONObject responseData = new JSONObject(responeData);
        // status must be text that bool.Parse accepts (true or false, in any case); otherwise this
        // throws inside the coroutine.
        if (bool.Parse(responseData.GetField("status").ToString()))
        {
            PreLoader.Inst.SetPreLoaderText("Loading...");
            PreLoader.Inst.StartPreLoader();
            string UToken = responseData.GetField("data").GetField("utoken").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            Debug.Log("UToken => received");
            utoken = UToken;
            // The table scene seats this player and plays this game: it reads them from the
            // profile and the player data.
            GameManager.Inst._userProfile.UserId = Userid;
            GameManager.Inst._userProfile.UserName = Username;
            CallbackTarget.Instance.signUpData.game_mode = Game_Mode;
            // A reconnect signs up again as this player (SocketHendler reads the player data).
            CallbackTarget.Instance.signUpData.user_id = Userid;
            CallbackTarget.Instance.signUpData.user_name = Username;
            CallbackTarget.Instance.signUpData.utoken = UToken;
         // SendSignupDataToSocket below resends using the fields saved here, so it is usable only
         // after a successful request.
         SocketHendler.Inst.SendData(SocketEventManager.Inst.SignUp(Game_Mode, UserId.text.ToString(), UserName.text.ToString(), UToken,0,false));
        
        }
        else
        {
            Debug.LogError("Api Error::" + responeData);
        }
        }
        else
        {
            responeData = www.error;
            Debug.LogError("Api Error::" + responeData);
        }
    }

    internal void SendSignupDataToSocket()
    {
        SocketHendler.Inst.SendData(SocketEventManager.Inst.SignUp(Game_Mode, Userid, Username, utoken,0,false));
    }

    /// <summary>
    /// Rebuilds the sub-type list from the chosen mode: "Pool" gives 51, 101 and 201, and "Deal"
    /// gives 2Deal, 4Deal and 6Deal. An unknown mode leaves the list empty.
    /// </summary>
    public void GameModeValueChange()
    {
       GameSubType.ClearOptions();
       List<string> list = new List<string>();
        switch (GameMode.options[GameMode.value].text)
        {
            case "Point":
                list.Add("Stack");
                break;
            case "Pool":
                list.Add("51");
                list.Add("101");
                list.Add("201");
                break;
            case "Deal":
                list.Add("2Deal");
                list.Add("4Deal");
                list.Add("6Deal");
                break;
           case "Raise":
                list.Add("Stack");
                break;
            case "Classic":
                list.Add("1Deal");
                break;
        }
        GameSubType.AddOptions(list);
        
    }

  
    /// <summary>
    /// Fills the raise range for the chosen minimum; for example, "0.25" sets max to 1 and the
    /// raise step to 0.05. Any other option leaves both texts unchanged.
    /// </summary>
    public void RaiseMinValueChange()
    {
      
        switch (RaiseModeMin.options[RaiseModeMin.value].text)
        {
            case "0.05":
                Max.text = "0.1";
                Raise.text = "0.01";
                break;
            case "0.25":
                Max.text = "1";
                Raise.text = "0.05";
                break;
            case "1":
                Max.text = "2";
                Raise.text = "0.2";
                break;
        }
        
    }
}

/// <summary>
/// JsonUtility serializes these public fields as the request body. Fields not set by SendBtnClick,
/// such as team_name, game_type and is_public, are sent with the defaults given here.
/// </summary>
[System.Serializable]
public class Root
{
    public RaiseDetail raise_detail;
    public string user_id = "1", entry_fee = "10", no_of_spot = "2", con_id = "10",
        dist_amt = "18", display_name = "player 1", team_name = "player_1", is_public = "Yes",
        game_code = "0000", game_type = "121", user_avatar = "avatar3", game_mode = "Point", 
        game_mode_sub_type = "Stack", phone_u_id = "0121345621cxcnbsdhc213313", fcm_id = "fcm_id",
        mobile_os = "Android", mobile_model_name = "MI10";

}
[System.Serializable]
public class RaiseDetail
{
    /// <summary>
    /// Stays empty until SendBtnClick fills it from the raise-minimum dropdown and the two texts.
    /// </summary>
    public string min="",max="",raise="";
}
}
