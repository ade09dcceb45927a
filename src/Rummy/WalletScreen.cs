/*
 * Fills and shows the wallet panel. Awake stores the instance in Inst, looks up each text, button,
 * popup and the scroll view by object name, and turns scrolling off. OpneWalletScreen sends a
 * request through the socket. OpenWalletDataScreen takes a wallet JSON object, stores the total
 * cash in the user profile, writes the amounts and shows the panel. The panel and its popups are
 * shown and hidden by scaling their transforms between one and zero, with a click sound on each
 * button.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class WalletScreen : MonoBehaviour
    {
        /// <summary>
        /// Set in every Awake, so the most recent instance to wake is the one used.
        /// </summary>
        public static WalletScreen Inst;
        internal GameObject WalletContent;

        [Header("Text")]
        public Text WalletDataTotalCash;
        public Text WinningswalletRs;
        public Text unUtilizedRs;
        public Text CashBonusRs;
        public Text SurpriseBonusRs;
        public Text SignupBonusRs;

        [Header("Scroll Rect")]
        internal ScrollRect WalletData;

        [Header("RedeemCouponPopup")]
        public GameObject RedeemCouponPopup;
        public InputField RedeemCouponPopupInput;

        [Header("Help Desk")]
        public GameObject My_Wallet_Help_Desk;

        [Header("verifyText")]
        public Text verifyText;
        public Button verifyButton;

        void Awake()
        {
            Inst = this;

            // GameObject.Find returns only active objects, so each named object must be active
            // when Awake runs; the values of the public fields set in the Inspector are replaced
            // by these lookups.
            WalletContent = GameObject.Find("WalletContent");
            WalletData = GameObject.Find("WalletData").GetComponent<ScrollRect>();


            // Scrolling stays off until the panel is opened and is turned off again when it
            // closes.
            WalletData.enabled = false;

            RedeemCouponPopupInput = GameObject.Find("RedeemCouponInputField").GetComponent<InputField>();
            RedeemCouponPopup = GameObject.Find("RedeemCouponPopup");

            My_Wallet_Help_Desk = GameObject.Find("My_Wallet_Help_Desk");

            WalletDataTotalCash = GameObject.Find("WalletDataTotalCash").GetComponent<Text>();
            WinningswalletRs = GameObject.Find("WinningswalletRs").GetComponent<Text>();
            unUtilizedRs = GameObject.Find("unUtilizedRs").GetComponent<Text>();
            CashBonusRs = GameObject.Find("CashBonusRs").GetComponent<Text>();
            SurpriseBonusRs = GameObject.Find("SurpriseBonusRs").GetComponent<Text>();
            SignupBonusRs = GameObject.Find("SignupBonusRs").GetComponent<Text>();


            verifyText = GameObject.Find("verifyText").GetComponent<Text>();
            verifyButton = GameObject.Find("verifyButton").GetComponent<Button>();
        }

        public void OpneWalletScreen()
        {
            print("<Color><b> ❤️ GAB Send ❤️</b></Color>");
            // Only sends the request; the panel opens in OpenWalletDataScreen once the data is
            // given to it.
            SocketHendler.Inst.SendData(SocketEventManager.Inst.GAB());
        }
        public void OpenWalletDataScreen(JSONObject Data)
        {
            // Data must not be null: only this first log uses the null-conditional operator, and
            // every GetField call below dereferences it.
            print("<Color=green><b> ❤️ OpneWalletScreen ❤️ </b></Color>" + Data?.ToString());

            print("<Color=green><b> ❤️ Unutilized ❤️ </b></Color>" + Data.GetField("Unutilized").ToString());
            print("<Color=green><b> ❤️ Winning ❤️ </b></Color>" + Data.GetField("Winning").ToString());
            print("<Color=green><b> ❤️ Bonus ❤️ </b></Color>" + Data.GetField("Bonus").ToString());
            print("<Color=green><b> ❤️ SignUpBonus ❤️ </b></Color>" + Data.GetField("SignUpBonus").ToString());
            print("<Color=green><b> ❤️ RmDailyBonus ❤️ </b></Color>" + Data.GetField("RmDailyBonus").ToString());
            print("<Color=green><b> ❤️ RmGameBonus ❤️ </b></Color>" + Data.GetField("RmGameBonus").ToString());
            print("<Color=green><b> ❤️ totalcash ❤️ </b></Color>" + Data.GetField("totalcash").ToString());

            // Double.Parse uses the invariant culture, so a value like "12.5" parses the same
            // on every device; a non-numeric value throws before any text
            // is updated.
            GameManager.Inst._userProfile.Rs = Double.Parse(Data.GetField("totalcash").ToString(), CultureInfo.InvariantCulture);

            // Total cash is shown as the raw field text, without the rupee prefix used by the
            // other amounts.
            WalletDataTotalCash.text = Data.GetField("totalcash").ToString();
            WinningswalletRs.text = "₹ " + Data.GetField("Winning").ToString();
            unUtilizedRs.text = "₹ " + Data.GetField("Unutilized").ToString();
            CashBonusRs.text = "₹ " + Data.GetField("Bonus").ToString();
            // The surprise bonus line shows only the rupee sign, with no value from Data.
            SurpriseBonusRs.text = "₹ ";
            SignupBonusRs.text = "₹ " + Data.GetField("SignUpBonus").ToString();

            RummySoundManager.Inst.OnClickBtnSound();
            // Scale one makes the panel visible and scale zero hides it, so the object stays
            // active either way.
            transform.localScale = Vector3.one;
            WalletData.enabled = true;
        }
        public void CloseWalletScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.zero;
            WalletData.enabled = false;
        }
        public void OpenRedeemCoupn()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color=pink><b> ❤️ OpenRedeemCoupn ❤️</b></Color>");
            // Shown by scaling, like the wallet panel; CloseRedeemCoupn scales it back to zero.
            RedeemCouponPopup.transform.localScale = Vector3.one;
        }
        public void CloseRedeemCoupn()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color=pink><b> ❤️ CloseRedeemCoupn ❤️</b></Color>");
            RedeemCouponPopup.transform.localScale = Vector3.zero;
        }

        public void RedeemCouponBtn()
        {
            // Logs the entered code.
            print("<Color=pink><b> ❤️ RedeemCouponPopupInput ❤️</b></Color>" + RedeemCouponPopupInput.text);
        }
        public void OpenHelpDesk()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color=pink><b> ❤️ OpenHelpDesk ❤️</b></Color>");
            // Shows the help desk by scaling; CloseHelpDesk scales it back to zero.
            My_Wallet_Help_Desk.transform.localScale = Vector3.one;
        }
        public void CloseHelpDesk()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color=pink><b> ❤️ OpenHelpDesk ❤️</b></Color>");
            My_Wallet_Help_Desk.transform.localScale = Vector3.zero;
        }
    }
}
