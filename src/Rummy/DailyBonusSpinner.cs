/*
 * Runs the daily bonus wheel. The server chooses the winning segment and the client only animates
 * toward it. OpenDailyBonus writes the wheel labels from the "extras" of each "spinnerData" entry,
 * stores the "result" index in itemNumber, shows the two bonus percentages with their sum, and
 * reveals the panel. SpinnerOpen also refills HowToGetMoreBonus's tier lists and highlights the
 * tiers that match. SpinnerBtu locks the buttons and starts SpinTheWheel, which eases Spinner
 * toward 7 full turns plus itemNumber segments. When the spin ends, CompletSpinneing plays a coin
 * animation, sends GSR with itemNumber and unlocks the close and bonus buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// This class handles spinning the wheel
/// and seeing what bonus you've got.
/// </summary>
namespace Rummy
{
    public class DailyBonusSpinner : MonoBehaviour
    {
        public static DailyBonusSpinner Inst;
        /// <summary>
        /// Trim strips leading and trailing double-quote characters from field values turned into
        /// text before they are parsed or shown.
        /// </summary>
        public static char[] trim_char_arry = new char[] { '"' };

        [Header("BonusValue")]
        public List<Text> bonusValue = new List<Text>();

        public Sprite SelecteSp;
        /// <summary>
        /// Winning segment index taken from "result" in OpenDailyBonus; SpinnerBtu uses it for the
        /// angle and CompletSpinneing uses it for the prize and the GSR message.
        /// </summary>
        private int itemNumber;
        private float anglePerItem;
        [Header("Spinner Button")]
        public UnityEngine.UI.Button Spinner_Button;
        [Header("prize")]

        public List<string> prize;
        public AnimationCurve animationCurves;
        public GameObject Spinner_Value;

        public GameObject Spinner;

        [Header("txt")]
        public  Text DailyStreakBonusText;
        public  Text InvitebonusText;
        public Text TotalWinningsText;
        public Text DailySpinnerRsObjecttxt;
        [Header("DailyBonusSpinner Button")]
        public UnityEngine.UI.Button Win_more_bonus;
        public UnityEngine.UI.Button Close_Button;

        void Awake()
        {
            Inst = this;
            
            // Each segment is 32 degrees, so result 3 sits 96 degrees past the start.
            anglePerItem = 32f;

            Spinner_Value = base.transform.Find("DailySpinnerBG").transform.Find("Spinner").transform.Find("Text").gameObject;
            Spinner = base.transform.Find("DailySpinnerBG").transform.Find("Spinner").gameObject;

            DailyStreakBonusText = base.transform.Find("DailySpinnerBG").transform.Find("Daily_Streak_Bonus").transform.Find("Daily_Streak_Bonus_Value").GetComponent<Text>();
            InvitebonusText = base.transform.Find("DailySpinnerBG").transform.Find("Invite_bonus").transform.Find("Invite_bonus_value").GetComponent<Text>();
            TotalWinningsText = base.transform.Find("DailySpinnerBG").transform.Find("Total_Winnings").transform.Find("Total_Winnings_value").GetComponent<Text>();

            Spinner_Button = GameObject.Find("Spinner_Button").GetComponent<UnityEngine.UI.Button>();
            

            Win_more_bonus = GameObject.Find("Win_more_bonus").GetComponent<UnityEngine.UI.Button>();
            Close_Button = GameObject.Find("Close_Button").GetComponent<UnityEngine.UI.Button>();
            Win_more_bonus = GameObject.Find("Win_more_bonus").GetComponent<UnityEngine.UI.Button>();
            Close_Button = GameObject.Find("Close_Button").GetComponent<UnityEngine.UI.Button>();

            // Labels are collected in child order, and OnReceiveDailyBonus writes them by index,
            // so spinnerData must not have more entries than Spinner_Value has children.
            for (int i = 0; i < Spinner_Value.transform.childCount; i++)
            {
                bonusValue.Add(Spinner_Value.transform.GetChild(i).gameObject.GetComponent<Text>());
            }
            DailySpinnerRsObjecttxt = GameObject.Find("DailySpinnerRsObjecttxt").GetComponent<Text>();
        }
        void Start()
        {
            // The balance label is filled once here, from the user's Rs run through GameManager's
            // formatter.
            DailySpinnerRsObjecttxt.text = GameManager.Inst.GetFormatedValue(GameManager.Inst._userProfile.Rs);
        }

        public void SpinnerOpen(JSONObject Data)
        {
            print(" SpinnerOpen ");
            print("invArray"+ Data.GetField("invArray"));
            print("dayArray" + Data.GetField("dayArray"));
            print("invBonus" + Data.GetField("invBonus"));
            print("dsBonus" + Data.GetField("dsBonus"));
            // Runs first and reveals the panel; everything below only fills the HowToGetMoreBonus
            // lists and images.
            OpenDailyBonus(Data);

            // Clearing before refilling keeps repeated openings from piling old tiers onto the
            // lists.
            HowToGetMoreBonus.Inst.InvitedBonusPercentageValue.Clear();
            HowToGetMoreBonus.Inst.DailyStreakPercentageValue.Clear();

            for (int i = 0; i < Data.GetField("invArray").Count; i++)
            {
                // InvariantCulture makes "0.5" parse the same on devices whose locale uses a comma
                // for decimals.
                HowToGetMoreBonus.Inst.InvitedBonusPercentageValue.Add(float.Parse(Data.GetField("invArray")[i].ToString(), CultureInfo.InvariantCulture));
            }

            for (int i = 0; i < Data.GetField("dayArray").Count; i++)
            {
                HowToGetMoreBonus.Inst.DailyStreakPercentageValue.Add(float.Parse(Data.GetField("dayArray")[i].ToString(), CultureInfo.InvariantCulture));
            }

          

            HowToGetMoreBonus.Inst.SetDailyStreakValue(HowToGetMoreBonus.Inst.DailyStreakPercentageValue);
            HowToGetMoreBonus.Inst.SetInviteBonusValue(HowToGetMoreBonus.Inst.InvitedBonusPercentageValue);

            // A bonus of zero or less passes -1 to mark no tier; otherwise each index whose value
            // exactly equals the bonus is passed, so invArray [5,10,15] with invBonus 10 gives
            // SetInvitedImage(1), and no call is made when nothing matches.
            if (float.Parse(Data.GetField("invBonus").ToString(), CultureInfo.InvariantCulture) <= 0)
            {
                HowToGetMoreBonus.Inst.SetInvitedImage(-1);

            }
            else
            {
                for (int i = 0; i < Data.GetField("invArray").Count; i++)
                {
                    

                    if (float.Parse(Data.GetField("invBonus").ToString(), CultureInfo.InvariantCulture) == float.Parse(Data.GetField("invArray")[i].ToString(), CultureInfo.InvariantCulture))
                    {
                        HowToGetMoreBonus.Inst.SetInvitedImage(i);
                    }


                }
            }

            // Same rule for the daily streak, with dsBonus checked against dayArray.
            if (float.Parse(Data.GetField("dsBonus").ToString(), CultureInfo.InvariantCulture) <= 0)
            {
                HowToGetMoreBonus.Inst.SetDailyStreakImage(-1);
                
            }
            else
            {
                for (int i = 0; i < Data.GetField("dayArray").Count; i++)
                {
                    

                    if (float.Parse(Data.GetField("dsBonus").ToString(), CultureInfo.InvariantCulture) == float.Parse(Data.GetField("dayArray")[i].ToString(), CultureInfo.InvariantCulture))
                    {
                        HowToGetMoreBonus.Inst.SetDailyStreakImage(i);
                    }
                }
            }

        }

        public void OpenDailyBonus(JSONObject data)
        {
            //recived data
            OnReceiveDailyBonus(data);
            // A "result" that is not an integer throws here, before itemNumber or any label is
            // updated.
            print("RESULt  "+ int.Parse(data.GetField("result").ToString().Trim(trim_char_arry)));
            //set rotet value
            itemNumber = int.Parse(data.GetField("result").ToString().Trim(trim_char_arry));
            DailyStreakBonusText.text = data.GetField("dsBonus").ToString().Trim(trim_char_arry) + " % ";
            InvitebonusText.text = data.GetField("invBonus").ToString().Trim(trim_char_arry) + " % ";

            // The total is the sum of the two percentages, so "5" and "10" show 15, without the "
            // % " suffix the other two labels get.
            float finalTotalAmount = float.Parse(data.GetField("dsBonus").ToString().Trim(trim_char_arry), CultureInfo.InvariantCulture) + float.Parse(data.GetField("invBonus").ToString().Trim(trim_char_arry), CultureInfo.InvariantCulture);
            TotalWinningsText.text = finalTotalAmount.ToString();

            

            // Shows the tap prompt and restarts its animation; SpinnerBtu hides the prompt and
            // stops it again.
            base.transform.Find("DailySpinnerBG").transform.Find("ClickHear").transform.localScale = Vector3.one;
            base.transform.Find("DailySpinnerBG").transform.Find("ClickHear").GetComponent<Animator>().enabled = true;
            base.transform.Find("DailySpinnerBG").transform.Find("ClickHear").GetComponent<Animator>().Play("clickhear");
            
            // The spin button stays disabled after a spin and becomes usable again only here, when
            // new data arrives.
            Spinner_Button.interactable = true;
            // Shadow stays hidden while the wheel waits and is shown again once the spin
            // completes.
            GameObject.Find("Shadow").transform.localScale = Vector3.zero;
            base.transform.localScale = Vector3.one;
        }

        public void CloseDailySpinnerBonus()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            base.transform.localScale = Vector3.zero;
        }


        internal void OnReceiveDailyBonus(JSONObject data)
        {

            JSONObject Data = data.GetField("spinnerData");
            JSONObject tokens = new JSONObject(JSONObject.Type.ARRAY);
            

            // Only the "extras" field of each spinnerData entry is kept, in order, so tokens[i]
            // belongs to wheel segment i.
            for (int i = 0; i < Data.Count; i++)
            {
                tokens.Add(Data[i].GetField("extras"));
            }

            for (int i = 0; i < tokens.Count; i++)
            {
                bonusValue[i].text = tokens[i].ToString();
            }
            for (int i = 0; i < tokens.Count; i++)
            {
                // Entries are added after whatever prize already holds, and CompletSpinneing reads
                // prize[itemNumber] from the front of the list.
                prize.Add(tokens[i].ToString());
            }

        }


        public void SpinnerBtu()
        {
            print("ITEM NUMBER >>>>"+ itemNumber);

            RummySoundManager.Inst.OnClickBtnSound();
            // All three buttons are locked so the wheel cannot be spun again or the panel closed
            // while the coroutine runs.
            Spinner_Button.interactable = false;
            Win_more_bonus.interactable = false;
            Close_Button.interactable = false;

            base.transform.Find("DailySpinnerBG").transform.Find("ClickHear").transform.localScale = Vector3.zero;
            base.transform.Find("DailySpinnerBG").transform.Find("ClickHear").GetComponent<Animator>().enabled = false;

            // spins is used both as the number of full turns and as the duration in seconds;
            // itemNumber 3 gives 360*7 + 3*32 = 2616 degrees over 7 seconds.
            int spins = 7;
            float angle = (360 * spins) + ((itemNumber) * anglePerItem);
            StartCoroutine(SpinTheWheel(spins, angle));
        }

        public void CompletSpinneing()
        {
            print("CompletSpinneing" + itemNumber);

            // An itemNumber outside the range of prize throws here, before the coin animation and
            // GSR message.
            print(prize[itemNumber]);
            
            GameObject.Find("Shadow").transform.localScale = Vector3.one;


            Vector3 Spinner_Btu_pose = GameObject.Find("Spinner_Button").transform.position;
            Vector3 End_Position = GameObject.Find("DailySpinnerRsObject").transform.position;

            Transform parent_chips_coinbooting = GameObject.Find("DailySpinnerChipsParent").transform;
            // Coins fly from the spin button to the balance object, created under
            // DailySpinnerChipsParent.
            StartCoroutine(GlobalClass.Inst.CoinCollectBootAnimation(Spinner_Btu_pose, End_Position, parent_chips_coinbooting, this.gameObject));
            // Reports the landed index to the server; the close and bonus buttons unlock only
            // after this.
            SocketHendler.Inst.SendData(SocketEventManager.Inst.GSR(itemNumber));
            Win_more_bonus.interactable = true;
            Close_Button.interactable = true;
        }

        IEnumerator SpinTheWheel(float time, float maxAngle)
        {
            float timer = 0.0f;
            // The start angle is read from this panel's transform, but the rotation is applied to
            // Spinner; maxAngle becomes the distance to travel from that start.
            float startAngle = transform.eulerAngles.z;
            maxAngle = maxAngle - startAngle;
            
            while (timer < time)
            {
                // The curve is sampled at normalized time from 0 to 1 and scales the whole travel,
                // so its shape sets the easing.
                float angle = maxAngle * animationCurves.Evaluate(timer / time);
                Spinner.transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
                timer += Time.deltaTime;
                // Yielding 0 waits one frame, so the wheel advances by one Time.deltaTime per
                // loop.
                yield return 0;
            }
            // The loop can end short of the target, so the wheel is snapped to the exact final
            // angle before the result is handled.
            Spinner.transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);
            CompletSpinneing();
        }
    }
}
