/*
 * Fills and highlights two rows of percentage boxes, one under DailyStreakBg and one under
 * InvitedBonusBg. Awake collects each row's child Images in child order. The Set...Value methods
 * write a percentage into each box's PercentageValue text by position, and the Set...Image methods
 * mark one box green and grey the rest. Opening and closing toggle the screen through localScale.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class HowToGetMoreBonus : MonoBehaviour
    {
        public static HowToGetMoreBonus Inst;
        [Header("DailyStreakBg")]
        public GameObject DailyStreakBg;

        public List<Image> DailyStreakPercentageImageList = new List<Image>();
        public List<float> DailyStreakPercentageValue = new List<float>();

        [Header("InvitedBonusBg")]
        public GameObject InvitedBonusBg;

        public List<Image> InvitedBonusPercentageImageList = new List<Image>();
        public List<float> InvitedBonusPercentageValue = new List<float>();

        private void Awake()
        {
            Inst = this;

            DailyStreakBg = GameObject.Find("DailyStreakBg");
            // Index i in the image list is child i of the row, so the setters below can address a
            // box by the same index as its value.
            for (int i = 0; i < DailyStreakBg.transform.childCount; i++)
            {
                DailyStreakPercentageImageList.Add(DailyStreakBg.transform.GetChild(i).GetComponent<Image>());
            }


            InvitedBonusBg = GameObject.Find("InvitedBonusBg");
            for (int i = 0; i < InvitedBonusBg.transform.childCount; i++)
            {
                InvitedBonusPercentageImageList.Add(InvitedBonusBg.transform.GetChild(i).GetComponent<Image>());
            }
        }

        /// <summary>
        /// values must hold at least as many entries as the row has children, or indexing throws;
        /// extra entries are ignored. Each box shows the float followed by a percent sign, e.g. 5
        /// becomes "5%".
        /// </summary>
        public void SetDailyStreakValue(List<float> values)
        {
            for (int i = 0; i < DailyStreakBg.transform.childCount; i++)
            {
                DailyStreakPercentageImageList[i].transform.Find("PercentageValue").GetComponent<Text>().text = values[i] + "%";
            }
        }

        /// <summary>
        /// Same rule as SetDailyStreakValue for the invited-bonus row: values needs an entry for
        /// every child.
        /// </summary>
        public void SetInviteBonusValue(List<float> values)
        {
            for (int i = 0; i < InvitedBonusBg.transform.childCount; i++)
            {
                InvitedBonusPercentageImageList[i].transform.Find("PercentageValue").GetComponent<Text>().text = values[i] + "%";
            }
        }

        /// <summary>
        /// Highlights box a in green and greys the rest. An a outside the child range greys every
        /// box. The green box's text gets back the white the boxes start with.
        /// </summary>
        public void SetDailyStreakImage(int a)
        {
            for (int i = 0; i < DailyStreakBg.transform.childCount; i++)
            {
                if (a == i)
                {
                    // The sprite is loaded from Resources under GlobalClass.SpriteFolder on every
                    // pass, once for each box.
                    DailyStreakPercentageImageList[i].GetComponent<Image>().sprite = Resources.Load(GlobalClass.SpriteFolder + "box_green", typeof(Sprite)) as Sprite;
                    DailyStreakPercentageImageList[i].transform.Find("PercentageValue").GetComponent<Text>().color = Color.white;
                }
                else
                {
                    DailyStreakPercentageImageList[i].GetComponent<Image>().sprite = Resources.Load(GlobalClass.SpriteFolder + "box_gray", typeof(Sprite)) as Sprite;
                    DailyStreakPercentageImageList[i].transform.Find("PercentageValue").GetComponent<Text>().color = new Color32(167, 165, 166, 255);
                }
            }
        }

        /// <summary>
        /// Applies the same highlighting as SetDailyStreakImage to the invited-bonus row; an index
        /// outside the row greys every box.
        /// </summary>
        public void SetInvitedImage(int a)
        {
            for (int i = 0; i < InvitedBonusBg.transform.childCount; i++)
            {
                if (a == i)
                {
                    InvitedBonusPercentageImageList[i].GetComponent<Image>().sprite = Resources.Load(GlobalClass.SpriteFolder + "box_green", typeof(Sprite)) as Sprite;
                    InvitedBonusPercentageImageList[i].transform.Find("PercentageValue").GetComponent<Text>().color = Color.white;
                }
                else
                {
                    InvitedBonusPercentageImageList[i].GetComponent<Image>().sprite = Resources.Load(GlobalClass.SpriteFolder + "box_gray", typeof(Sprite)) as Sprite;
                    InvitedBonusPercentageImageList[i].transform.Find("PercentageValue").GetComponent<Text>().color = new Color32(167, 165, 166, 255);
                }
            }
        }

        /// <summary>
        /// Shows the screen by scale only; the rows keep whatever the last setter calls wrote into
        /// them.
        /// </summary>
        public void OpenHowToGetMoreBonusScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.one;
        }

        public void CloseHowToGetMoreBonusScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.zero;
        }
    }
}
