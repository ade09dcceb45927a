/*
 * Shows a withdrawal panel with the profile balance and an amount that is either typed or set by a
 * preset button, and writes a "balance - amount = remainder" line under them. Opening the panel
 * copies GameManager.Inst._userProfile.Rs into the balance text. Each recompute parses that text
 * and the input with float.Parse, so both must hold numbers in the current culture's format. The
 * withdrawal button needs all three condition toggles to be on; otherwise it opens an error popup.
 */
namespace Rummy
{
using UnityEngine.UI;
using UnityEngine;
public class MyWalletWithdrawal : MonoBehaviour {
    public static MyWalletWithdrawal Inst;
    // All Toggle is Here
    [Header("Toggle is Here")]
    public Toggle WithdrawalMoneyToggle;
    public Toggle InstantPaytmWithdrawalToggle;
    public Toggle instantWithdrawalToggle;
    // All Text Here
    [Header("MyWalletWithdrawalCashbgtxt")]
    public Text MyWalletWithdrawalCashbgtxt;

    [Header("TotalWithdrawalAmountValue")]
    public Text TotalWithdrawalAmountValue;


    // All Inputfield
    [Header("inputFieldToWithdrawal")]
    public InputField inputFieldToWithdrawal;
    void Awake()
    {
        Inst = this;
        //Get Toggkle
        WithdrawalMoneyToggle = GameObject.Find("WithdrawalMoneyToggle").GetComponent<Toggle>();
        InstantPaytmWithdrawalToggle = GameObject.Find("InstantPaytmWithdrawalToggle").GetComponent<Toggle>();
        instantWithdrawalToggle = GameObject.Find("instantWithdrawalToggle").GetComponent<Toggle>();
        // All Text Here
        MyWalletWithdrawalCashbgtxt = GameObject.Find("MyWalletWithdrawalCashbgtxt").GetComponent<Text>();
        TotalWithdrawalAmountValue = GameObject.Find("TotalWithdrawalAmountValue").GetComponent<Text>();
        // Input Field
        inputFieldToWithdrawal = GameObject.Find("inputFieldToWithdrawal").GetComponent<InputField>();
        // The field starts at "0", so a parse before any input sees a number.
        inputFieldToWithdrawal.text = "0";
    }
    /// all click event is here
    public void EnterValueOnBtn(string value)
    {
        // The preset value replaces the field text without any check, and text that is not a
        // number makes float.Parse throw. With balance "500" and value "200", the summary reads "₹
        // 500 - ₹200 = ₹300".
        RummySoundManager.Inst.OnClickBtnSound();
        inputFieldToWithdrawal.text = value;
        float TotalAmount = float.Parse(MyWalletWithdrawalCashbgtxt.text) - float.Parse(inputFieldToWithdrawal.text);
        TotalWithdrawalAmountValue.text = "₹ " + MyWalletWithdrawalCashbgtxt.text + " - ₹" + inputFieldToWithdrawal.text + " = ₹" + TotalAmount.ToString();
    }
    public void OnEnterAmount()
    {
        // Skips an empty field so that clearing the input does not throw. Any other text that is
        // not a number still reaches float.Parse.
        if (!string.IsNullOrEmpty(inputFieldToWithdrawal.text))
        {
            float TotalAmount = float.Parse(MyWalletWithdrawalCashbgtxt.text) - float.Parse(inputFieldToWithdrawal.text);
            TotalWithdrawalAmountValue.text = "₹ " + MyWalletWithdrawalCashbgtxt.text + " - ₹" + inputFieldToWithdrawal.text + " = ₹" + TotalAmount.ToString();
        }
    }
    public void btn_withdrawal_Btn()
    {
        RummySoundManager.Inst.OnClickBtnSound();
        // All three toggles must be on. On success the amount is only logged here.
        if (WithdrawalMoneyToggle.isOn && InstantPaytmWithdrawalToggle.isOn && instantWithdrawalToggle.isOn)
        {
            Debug.Log("WithdrawalMoney " + inputFieldToWithdrawal.text);
        }
        else
        {
            ErrorMessage.Inst.OpenErrorPopUp("Please Select All the Conditions", "WithdrawalMoney");
        }
    }
    public void OpenMyWalletWithdrawal()
    {
        RummySoundManager.Inst.OnClickBtnSound();
        transform.localScale = Vector3.one;
        // Balance is refreshed from the profile each time the panel opens, and the previous input
        // amount is kept, except that an empty field starts again at "0".
        MyWalletWithdrawalCashbgtxt.text= GameManager.Inst._userProfile.Rs.ToString();
        if (string.IsNullOrEmpty(inputFieldToWithdrawal.text))
            inputFieldToWithdrawal.text = "0";

      // Because an empty field is reset to "0", a fresh open shows the balance minus zero, for
      // example "₹ 750 - ₹0 = ₹750".
      float TotalAmount=float.Parse(MyWalletWithdrawalCashbgtxt.text) - float.Parse(inputFieldToWithdrawal.text);
        TotalWithdrawalAmountValue.text = "₹ " + MyWalletWithdrawalCashbgtxt.text + " - ₹" + inputFieldToWithdrawal.text + " = ₹" +TotalAmount.ToString();
    }
    public void CloseMyWalletWithdrawal()
    {
        RummySoundManager.Inst.OnClickBtnSound();
        transform.localScale = Vector3.zero;
    }
   
}
}
