/*
 * Debug sign-up form. Pressing the button copies the input fields and dropdown choices into a new
 * SignUpData on CallbackTarget, shows the loading screen and sets the table value. It then starts
 * the socket connection to the chosen URL and hides the form. Start asks LudoLoading to close its
 * loading screen after half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerData : MonoBehaviour
{
    public static PlayerData Instance;
    public InputField no_Of_Spot;
    public InputField user_id;
    public InputField user_Name;
    public InputField entry_fee;
    public InputField con_id;
    public InputField play_code;
    public Dropdown picDropdown;
    public Dropdown urlDropdown;
    public Dropdown gameTypeNameDropdown;
    public Toggle toggle;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {

        LudoLoading.Inst.Invoke("CloseL", 0.5f);
    }




    public void OnClickDataSend()
    {
        // The sign-up data is filled in before the connection starts, so it is already in place
        // when the socket begins.
        SetDataInSignUp();
        Socket_Connection.Instance.SocketConnectionStart(urlDropdown.options[urlDropdown.value].text);
        this.gameObject.SetActive(false);
    }


    public void SetDataInSignUp()
    {
        LudoLoading.Inst.OpenLoadingScreen();
        // A new SignUpData replaces the old one on every press, so no value carries over from an
        // earlier attempt.
        CallbackTarget.Instance.signUpData = new SignUpData();
        CallbackTarget.Instance.signUpData.con_id = con_id.text;
        // winning_amount is fixed at "15" and passed to UIManager.SetTableValue at the end of this
        // method.
        CallbackTarget.Instance.signUpData.winning_amount = "15";
        // options[value].text gives the label of the selected dropdown entry. The picture, URL and
        // game type all use this form.
        CallbackTarget.Instance.signUpData.user_avatar = picDropdown.options[picDropdown.value].text;
        CallbackTarget.Instance.signUpData.no_of_spot = no_Of_Spot.text;
        CallbackTarget.Instance.signUpData.user_id = user_id.text;
        CallbackTarget.Instance.signUpData.user_name = user_Name.text;
        CallbackTarget.Instance.signUpData.user_team_name = "XXX";
        CallbackTarget.Instance.signUpData.contest_timer = entry_fee.text;
        CallbackTarget.Instance.signUpData.entry_fee = "9";
        // The toggle drives three fields. When it is on, they are "Yes", the typed play code and
        // "Yes". When it is off, they are "No", an empty string and "No".
        CallbackTarget.Instance.signUpData.play_with_friend = toggle.isOn ? "Yes" : "No";
        CallbackTarget.Instance.signUpData.game_play_code = toggle.isOn ? play_code.text : "";
        CallbackTarget.Instance.signUpData.is_creator = toggle.isOn ? "Yes" : "No";
        CallbackTarget.Instance.signUpData.socketURL = urlDropdown.options[urlDropdown.value].text;
        CallbackTarget.Instance.signUpData.game_type_name = gameTypeNameDropdown.options[gameTypeNameDropdown.value].text;
        UIManager.Inst.SetTableValue(CallbackTarget.Instance.signUpData.winning_amount);
    }
}
