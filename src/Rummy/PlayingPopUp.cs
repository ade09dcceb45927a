/*
 * One confirmation dialog is reused for exit, stand up, drop, finish, declare and table switch.
 * Each Set method renames the GameObject to record which action is pending, writes the title and
 * message, and opens the dialog. OnClickPopUpBtn later reads that name to decide what Yes or No
 * does. The dialog is shown and hidden by scaling this panel and its parent between one and zero,
 * not by activating objects.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
public class PlayingPopUp : MonoBehaviour
{
    public static PlayingPopUp Inst;
    public Text titleText, instructionText;
    public GameObject YesBtn, NoBtn, SwitchFullInstriction, ChipsToCutWhenSwitch, switchInstruction3;

    /// <summary>
    /// The two texts are looked up among this object's children. The buttons and switch-instruction
    /// objects are searched across the whole scene with GameObject.Find, which only returns active
    /// objects, so they must be active when Awake runs.
    /// </summary>
    void Awake()
    {
        Inst = this;
        titleText = transform.Find("TitleText").GetComponent<Text>();
        instructionText = transform.Find("InstructionText").GetComponent<Text>();
        YesBtn = GameObject.Find("YesBtn");
        NoBtn = GameObject.Find("NoBtn");
        SwitchFullInstriction = GameObject.Find("SwitchFullInstriction");
        ChipsToCutWhenSwitch = GameObject.Find("ChipsToCutWhenSwitch");
        switchInstruction3 = GameObject.Find("switchInstruction3");
    }

    internal void SetChipsIcon(bool isCashMode)
    {
        if (isCashMode)
        {
            SwitchFullInstriction.transform.Find("chipsIcon").GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "ic_rs");

        }
        else
        {
            SwitchFullInstriction.transform.Find("chipsIcon").GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "ic_rs");
        }
    }
    internal void SetExitPopUp()
    {
        // The object name is the pending-action key that OnClickPopUpBtn switches on, so it must
        // match the case labels there.
        name = "Exit";
        titleText.text = "Exit";
        // When canUpdateExitMsg is set, the plain exit question is shown; otherwise the player is
        // warned that leaving now drops them from the game.
        if (GameModeManager.Inst.canUpdateExitMsg)
        {
            instructionText.text = "Are you sure, want to exit the game?";
        }
        else
        {
            instructionText.text = "If you leave the table now, you will dropped from the game.\n Are you sure you want to exit?";
        }
        OpenPopUp();
    }

    internal void SetStandUpPopUp()
    {
        name = "StandUp";
        titleText.text = "Stand Up";
        instructionText.text = "If you Stand Up from the table you will be dropped from the game and entering watching mode. Continue?";
        OpenPopUp();
    }
    internal void SetDropPopUp()
    {
        name = "Drop";
        titleText.text = "Drop";
        instructionText.text = "Are you sure you want to Drop Game?";
        OpenPopUp();
    }
    
    internal void SetFinishConfermPopUp()
    {
        name = "FinishGame";
        titleText.text = "Finish Game";
        instructionText.text = " Are you sure, you want to finish game ?";
        PlayingUI.Inst.ShowFinishBtn(Vector3.zero);
        PlayingUI.Inst.ShowDiscardBtn(Vector3.zero);
        OpenPopUp();
    }
    internal void SetDeclarePopUp()
    {
        name = "Declare";
        titleText.text = "Declare";
        instructionText.text = " Are you sure you want to Declare ?";
        OpenPopUp();
    }
    /// <summary>
    /// For example, with ChipsToCut = 50 the main message is cleared, switchInstruction3 shows the
    /// formatted 50 followed by ". Do you still want to", and the full switch block is scaled up.
    /// Zero or less shows only the plain question and hides that block.
    /// </summary>
    internal void SetSwitchConfirmPopUp(int ChipsToCut)
    {
        name = "SwitchTable";
        titleText.text = "Switch Table";
        if (ChipsToCut > 0)
        {
            instructionText.text = "";
            switchInstruction3.GetComponent<Text>().text =GameManager.Inst.GetFormatedValue(double.Parse(ChipsToCut.ToString()))+". Do you still want to";
            SwitchFullInstriction.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else
        {
            instructionText.text = "Are you sure you want to switch table?";
            SwitchFullInstriction.GetComponent<RectTransform>().localScale = Vector3.zero;
        }
        OpenPopUp();
    }

    /// <summary>
    /// Both the parent backdrop and the panel are scaled to one, because a panel at full scale
    /// stays invisible inside a parent scaled to zero.
    /// </summary>
    internal void OpenPopUp()
    {
        transform.parent.GetComponent<RectTransform>().localScale = Vector3.one;
        GetComponent<RectTransform>().localScale = Vector3.one;
    }

    /// <summary>
    /// Also collapses the switch-instruction block, so a later popup that is not a switch does not
    /// show it.
    /// </summary>
    internal void ClosePopUp()
    {
        SwitchFullInstriction.GetComponent<RectTransform>().localScale = Vector3.zero;
        transform.parent.GetComponent<RectTransform>().localScale = Vector3.zero;
        GetComponent<RectTransform>().localScale = Vector3.zero;
    }

    /// <summary>
    /// The argument comes from the button, "Yes" or "No"; any other value only plays the click
    /// sound.
    /// </summary>
    public void OnClickPopUpBtn(string btnNAme)
    {
        RummySoundManager.Inst.OnClickBtnSound();
        switch (btnNAme)
        {
            case "Yes":
                bool isProcess = true;
                // Yes acts on the pending action stored in the object name; requests go out
                // through SocketHendler as messages built by SocketEventManager.
                switch (name)
                {
                    case "Exit":
                        PlayerController.Inst.LeaveTable();
                        break;
                    case "FinishGame":
                        CardManager.Inst.OnButtonClick("Finish");
                        break;
                    case "SwitchTable":
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.SWTL());
                        SwitchFullInstriction.GetComponent<RectTransform>().localScale = Vector3.zero;
                        ClosePopUp();
                        break;
                    case "StandUp":
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.STNDUP());
                        ClosePopUp();
                        break;

                    case "Drop":
                        RummyGS.Inst.CardArranging = true;
                       SocketHendler.Inst.SendData(SocketEventManager.Inst.DRC());
                        ClosePopUp();
                        break;

                    case "Declare":
                        // A player already in Declare status does not send the declaration again;
                        // the dialog still closes below.
                        if (PlayerController.Inst._userStatus != UserStatus.Declare)
                        {
                            RummyGS.Inst.CardArranging = true;
                            JSONObject dcobj = CardManager.Inst.SetDeclareList();
                            SocketHendler.Inst.SendData(dcobj);
                            isProcess = true;
                        }
                        break;
                }
                // isProcess stays true on every path, so each Yes ends with ClosePopUp, even for
                // actions that already closed the dialog; closing twice only repeats the zero
                // scaling.
                if (!isProcess)
                {
                    break;
                }
                else
                {
                    ClosePopUp();
                    break;   
                }

            case "No":

                switch (name)
                {
                    case "Exit":
                        ClosePopUp();
                        break;
                    case "FinishGame":
                        // Declining the finish starts the coroutine on this component, so the
                        // coroutine stops if this popup object is disabled or destroyed.
                        StartCoroutine(CardManager.Inst.FinishCardReturnToMyCards());
                        PlayingUI.Inst.ShowFinishBtn(Vector3.zero);
                        PlayingUI.Inst.ShowDiscardBtn(Vector3.zero);
                        ClosePopUp();
                        break;
                    case "SwitchTable":
                        SwitchFullInstriction.GetComponent<RectTransform>().localScale = Vector3.zero;
                        ClosePopUp();
                        break;
                    case "StandUp":
                        ClosePopUp();
                        break;

                    case "Drop":
                        ClosePopUp();
                        break;

                    case "Declare":
                        ClosePopUp();
                        break;
                }
                break;
        }



    }
}
}
