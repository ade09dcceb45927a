/*
 * Drives a daily-bonus popup whose day slots are the Images of the children of a scene object
 * found by name in Awake. When JSON data arrives, the chip amounts are parsed into a list and
 * written onto the slots in index order. A flag then decides between restyling the slots around a
 * zero-based day index and showing the popup, or showing an error popup. Claiming a slot restyles
 * it, starts a coin animation from the slot toward a scene object and sends a socket message. The
 * popup is shown and hidden by scaling this object's transform, not by deactivating it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using System.Collections.Generic;
using System.Globalization;
namespace Rummy
{
    public class DailyBouns : MonoBehaviour
    {
        /// <summary>
        /// Set to the most recently awakened instance so other code can reach it; it is null until
        /// some Awake has run.
        /// </summary>
        public static DailyBouns Inst;
        [Header("DailyBonus")]
        public GameObject DailyBounsparent;
        /// <summary>
        /// Slot i stands for day i counted from zero and is labelled "Day i+1". Awake appends the
        /// found children, so any entries assigned in the Inspector stay ahead of them.
        /// </summary>
        public List<Image> DailyBtnList = new List<Image>();
        [Header("DailyBonusListValue")]
        public List<float> DailyBonusListValue = new List<float>();
        private void Awake()
        {
            Inst = this;
            // GameObject.Find only sees active objects, so DailyBounsParent must be active and
            // named exactly so when Awake runs; if nothing is found, the loop below throws a
            // NullReferenceException.
            DailyBounsparent = GameObject.Find("DailyBounsParent");
            for (int i = 0; i < DailyBounsparent.transform.childCount; i++)
            {
                DailyBtnList.Add(DailyBounsparent.transform.GetChild(i).GetComponent<Image>());
            }
        }
        //=============================================================>>Only Receive Data<<===================================================
        public void ReceiveDataDailyBonus(JSONObject Data)
        {
            // Cleared first so a second payload replaces the old amounts instead of adding to
            // them.
            DailyBonusListValue.Clear();
           JSONObject a = new JSONObject(Data.GetField("chips_array").ToString());
            for (int i = 0; i < a.Count; i++)
            {
                // The invariant culture makes "1.5" parse as 1.5 whatever the device locale; an
                // entry that is not a number throws FormatException and stops the rest of this
                // method.
                float Chipsvalue = float.Parse(a[i].ToString(), CultureInfo.InvariantCulture);
                DailyBonusListValue.Add(Chipsvalue);
            }
            // DailyBounsValue reads valuelist[i] for every slot, so chips_array needs at least as
            // many entries as there are slots; a shorter array throws ArgumentOutOfRangeException
            // before the popup is handled.
            DailyBounsValue(DailyBonusListValue);

            bool IsDailyBonus =bool.Parse(Data.GetField("daily_bonus").ToString());
            // dbc is the zero-based index of today's slot. For example, dbc 2 makes SetTodayData
            // style slots 0 and 1 as collected, slot 2 as today and slots 3 onward as future.
            int DbcValue = int.Parse(Data.GetField("dbc").ToString());
           
            print("setTodayDatanumber  " + DbcValue.ToString());

            // When the flag is false, the chip values have still been written, but the slots keep
            // their previous styling. The popup keeps its current scale, and only the error popup
            // with button layout 1 appears.
            if (IsDailyBonus.Equals(true))
            {
                SetTodayData(DbcValue);
                OpenDailyBonusScreen();
            }
            else
            {
                ErrorMessage.Inst.OpenErrorPopUp("You have already collected Daily Bonus! Please come back tomorrow for more..!", "ELDAVEX");
                ErrorMessage.Inst.ButtonPosition(1);
            }
        }
        public void DailyBounsValue(List<float> valuelist)
        {
            for (int i = 0;i < DailyBtnList.Count; i++)
            {
                // Each slot must contain the child path FooterChips/Chiplsicon/ChipsValue with a
                // Text component; a missing step makes Find return null and throws.
                DailyBtnList[i].transform.Find("FooterChips").transform.Find("Chiplsicon").transform.Find("ChipsValue").GetComponent<Text>().text = valuelist[i].ToString();
            }
        }
        /// <summary>
        /// For each slot exactly one of the three comparisons below holds, so it gets one of three
        /// looks. A negative Today styles every slot as future, and a Today at or past the slot
        /// count styles every slot as collected. Sprites are loaded by name under the
        /// GlobalClass.DailyCoinFloder prefix; a missing resource leaves the sprite null.
        /// </summary>
        public void SetTodayData(int Today)
        {
            for (int i = 0; i < DailyBtnList.Count; i++)
            {
                if (Today == i)
                {
                    print("Today");
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().text = "Today";
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().color = new Color32(56, 229, 03, 255);
                    // Only today's slot shows the outline and has its claim button enabled with
                    // the label CLAIM.
                    DailyBtnList[i].transform.Find("TodaysOutline").transform.localScale = Vector3.one;
                    DailyBtnList[i].transform.Find("DayIcon").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + Today.ToString(), typeof(Sprite));
                    DailyBtnList[i].GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "day_bg_active", typeof(Sprite));
                    DailyBtnList[i].transform.Find("ClaimBtn").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "btn_claimed", typeof(Sprite));
                    DailyBtnList[i].transform.Find("FooterChips").transform.Find("Chiplsicon").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "ic_spades_normal", typeof(Sprite));
                    DailyBtnList[i].transform.Find("ClaimBg").transform.localScale = Vector3.zero;
                    DailyBtnList[i].transform.Find("ClaimBtn").transform.GetChild(0).GetComponent<Text>().text = "CLAIM";
                    DailyBtnList[i].transform.Find("ClaimBtn").GetComponent<Button>().interactable = true;
                }
                if (Today < i)
                {
                    print("Next Days ");
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().text = "Day " + (i + 1).ToString();
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().color = new Color32(167, 165, 165, 255);
                    // Future icons are named "disable" plus the slot index, e.g. "disable4" for
                    // slot 4.
                    DailyBtnList[i].transform.Find("DayIcon").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "disable" + i.ToString(), typeof(Sprite));
                    DailyBtnList[i].transform.Find("TodaysOutline").transform.localScale = Vector3.zero;
                    DailyBtnList[i].GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "day_bg_disable", typeof(Sprite));
                    DailyBtnList[i].transform.Find("ClaimBtn").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "btn_claimed-disable", typeof(Sprite));
                    DailyBtnList[i].transform.Find("FooterChips").transform.Find("Chiplsicon").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "ic_spades_disable", typeof(Sprite));
                    DailyBtnList[i].transform.Find("ClaimBg").transform.localScale = Vector3.zero;
                    DailyBtnList[i].transform.Find("ClaimBtn").GetComponent<Button>().interactable = false;
                }
                if (Today > i)
                {
                    print("Collected Days");
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().text = "Day " + (i + 1).ToString();
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().color = new Color32(255, 189, 32, 255);
                    DailyBtnList[i].transform.Find("DayIcon").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + i.ToString(), typeof(Sprite));
                    DailyBtnList[i].GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "day_bg_active", typeof(Sprite));
                    // A visible ClaimBg marks a collected slot; the today and future branches set
                    // its scale to zero.
                    DailyBtnList[i].transform.Find("ClaimBg").transform.localScale = Vector3.one;
                    DailyBtnList[i].transform.Find("TodaysOutline").transform.localScale = Vector3.zero;
                    DailyBtnList[i].transform.Find("FooterChips").transform.Find("Chiplsicon").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "ic_spades_normal", typeof(Sprite));
                    DailyBtnList[i].transform.Find("ClaimBtn").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "btn_claimed", typeof(Sprite)) as Sprite;
                    DailyBtnList[i].transform.Find("ClaimBtn").transform.GetChild(0).GetComponent<Text>().text = "CLAIMED";
                    DailyBtnList[i].transform.Find("ClaimBtn").GetComponent<Button>().interactable = false;
                }

            }
        }
        
        /// <summary>
        /// Like SetTodayData but without a today branch: slots up to and including Today get the
        /// collected look, and later slots get the future look. Every collected slot here loads the
        /// icon named after Today, so Today 3 gives slots 0 to 3 the icon "3".
        /// </summary>
        public void CollectedDays(int Today)
        {
            for (int i = 0; i < DailyBtnList.Count; i++)
            {
                if (Today < i)
                {
                    print("Next Days ");
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().text = "Day " + (i + 1).ToString();
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().color = new Color32(167, 165, 165, 255);
                    DailyBtnList[i].transform.Find("DayIcon").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "disable" + i.ToString(), typeof(Sprite));
                    DailyBtnList[i].transform.Find("TodaysOutline").transform.localScale = Vector3.zero;
                    DailyBtnList[i].GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "day_bg_disable", typeof(Sprite));
                    DailyBtnList[i].transform.Find("ClaimBtn").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "btn_claimed-disable", typeof(Sprite));
                    DailyBtnList[i].transform.Find("FooterChips").transform.Find("Chiplsicon").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "ic_spades_disable", typeof(Sprite));
                    DailyBtnList[i].transform.Find("ClaimBg").transform.localScale = Vector3.zero;
                    DailyBtnList[i].transform.Find("ClaimBtn").GetComponent<Button>().interactable = false;
                }
                if (Today >= i)
                {
                    print("Collected Days");
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().text = "Day " + (i + 1).ToString();
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().color = new Color32(255, 189, 32, 255);
                    DailyBtnList[i].transform.Find("DayIcon").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + Today.ToString(), typeof(Sprite));
                    DailyBtnList[i].GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "day_bg_active", typeof(Sprite));
                    DailyBtnList[i].transform.Find("ClaimBg").transform.localScale = Vector3.one;
                    DailyBtnList[i].transform.Find("TodaysOutline").transform.localScale = Vector3.zero;
                    DailyBtnList[i].transform.Find("FooterChips").transform.Find("Chiplsicon").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "ic_spades_normal", typeof(Sprite));
                    DailyBtnList[i].transform.Find("ClaimBtn").GetComponent<Image>().sprite = (Sprite)Resources.Load(GlobalClass.DailyCoinFloder + "btn_claimed", typeof(Sprite)) as Sprite;
                    DailyBtnList[i].transform.Find("ClaimBtn").transform.GetChild(0).GetComponent<Text>().text = "CLAIMED";
                    DailyBtnList[i].transform.Find("ClaimBtn").GetComponent<Button>().interactable = false;
                }
            }
        }
        //_____________________________________________________________ Claim_____________________________________
        public void Claimed(int CheckClaim)
        {
           
            // Only the slot whose index equals CheckClaim changes; an index outside the list
            // changes nothing and sends nothing. The day icon, sprites and button interactability
            // of that slot are left as they were.
            RummySoundManager.Inst.OnClickBtnSound();
            print("CALL Claimed " + CheckClaim.ToString());
            for (int i = 0; i < DailyBtnList.Count; i++)
            {
                if (CheckClaim == i)
                {
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().text = "Day " + (i + 1).ToString();
                    DailyBtnList[i].transform.Find("Daytxt").GetComponent<Text>().color = new Color32(255, 189, 32, 255);
                    DailyBtnList[i].transform.Find("ClaimBtn").transform.GetChild(0).GetComponent<Text>().text = "CLAIMED";
                    DailyBtnList[i].transform.Find("ClaimBg").transform.localScale = Vector3.one;
                    DailyBtnList[i].transform.Find("TodaysOutline").transform.localScale = Vector3.zero;
                    // Reads DailyBonusListValue[CheckClaim], so ReceiveDataDailyBonus must have
                    // filled the list first; otherwise this throws before the animation or the
                    // message.
                    print("<Color=blue><b> Claimed Value is  </b></Color>"+ DailyBonusListValue[CheckClaim].ToString());
                    // Both heartImage and DailyBonusChipsParent must be active in the scene at
                    // claim time, because GameObject.Find is used for both.
                    Vector3 HeartPosition = GameObject.Find("heartImage").transform.position;
                    Transform Chipsparent = GameObject.Find("DailyBonusChipsParent").transform;
                    // The coroutine runs on this component, starting at the slot's world position
                    // and ending at the heart. Because hiding the popup only scales it to zero,
                    // the animation keeps running after the popup is closed, whereas deactivating
                    // the object would stop it.
                    StartCoroutine(GlobalClass.Inst.CoinCollectBootAnimation(DailyBtnList[i].transform.position, HeartPosition, Chipsparent, this.gameObject));
                    // The message is sent as soon as the coroutine has started, not when the
                    // animation finishes.
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.CDB());
                }
            }
        }
        //==============================================================Popup Close + Open=====================================================
        public void CloseDailyBonusScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color> ♥♥♥ ♥♥♥ CloseDailyBonusScreen ♥♥♥ ♥♥♥</Color>");
            // Scaling to zero hides the popup but leaves the object active, so Inst, the slot
            // references and any running coroutine stay valid; OpenDailyBonusScreen undoes this.
            this.transform.localScale = Vector3.zero;
        }
        public void OpenDailyBonusScreen()
        {
            print("<Color> ♥♥♥ ♥♥♥ OpenDailyBonusScreen ♥♥♥ ♥♥♥</Color>");

            // No click sound plays here because this path is reached from ReceiveDataDailyBonus
            // rather than from a button.
            this.transform.localScale = Vector3.one;
        }
        public void CFDBSend()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color> ♥ CFDBSend ♥ </Color>");
            // Only plays the click sound and sends the CFDB message; nothing on the popup changes
            // here.
            SocketHendler.Inst.SendData(SocketEventManager.Inst.CFDB());
        }
    }
}
