/*
 * Shows the rules screen for one rummy variant. Each variant has its own ScrollRect; RummyRuleBtn
 * makes one visible at full scale, resets its scroll offset and scales the others to zero.
 * OpenHelpScreen picks the variant from GlobalClass.Inst.typeOfRummy, then leaves only the
 * matching tab button in RummyTypeRuleBtnList visible. Visibility is handled with localScale
 * rather than by activating objects, so every view stays active. Awake must run before any other
 * call, since it fills the ScrollRect fields the other methods use.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class HelpScreen : MonoBehaviour
    {
        /// <summary>
        /// Set to this instance in Awake; with several instances, the last one woken wins.
        /// </summary>
        public static HelpScreen Inst;
        public GameObject RummyTypeRuleBtn;
        public Image RulesBg;
        [Header("ScrollRect Of Rules")]
        public ScrollRect PointRummyRulesScrollView;
        public ScrollRect PoolRummyRulesScrollView;
        public ScrollRect DealRummyRulesScrollView;
        public ScrollRect RaiseRummyRulesScrollView;
        public ScrollRect ClassicRummyRulesScrollView;

        [Header("Button List is Here")]
        public List<GameObject> RummyTypeRuleBtnList = new List<GameObject>();
        private void Awake()
        {
            Inst = this;
            // GameObject.Find only returns active objects, so these objects must be active when
            // Awake runs; a missing scroll view makes the GetComponent call throw.
            RummyTypeRuleBtn = GameObject.Find("RummyTypeRuleBtn");
            PointRummyRulesScrollView = GameObject.Find("PointRummyRulesScrollView").GetComponent<ScrollRect>();
            PoolRummyRulesScrollView = GameObject.Find("PoolRummyRulesScrollView").GetComponent<ScrollRect>();
            DealRummyRulesScrollView = GameObject.Find("DealRummyRulesScrollView").GetComponent<ScrollRect>();
            RaiseRummyRulesScrollView = GameObject.Find("RaiseRummyRulesScrollView").GetComponent<ScrollRect>();
            ClassicRummyRulesScrollView = GameObject.Find("ClassicRummyRulesScrollView").GetComponent<ScrollRect>();
            // The ScrollRect components start disabled, so no view scrolls until RummyRuleBtn
            // enables the one being shown.
            PointRummyRulesScrollView.enabled = false;
            PoolRummyRulesScrollView.enabled = false;
            DealRummyRulesScrollView.enabled = false;
            RaiseRummyRulesScrollView.enabled = false;
            ClassicRummyRulesScrollView.enabled = false;
        }

        /// <summary>
        /// Index order is 0 points, 1 deals, 2 pool, 3 raise, 4 classic; deals and pool are not in
        /// field order. Any other index only leaves the four scroll components below disabled and
        /// changes no scale.
        /// </summary>
        public void RummyRuleBtn(int i)
        {
            RummySoundManager.Inst.OnClickBtnSound();

            // Scrolling is turned off first so that the chosen branch can turn it back on for just
            // one of these four views.
            PointRummyRulesScrollView.enabled = false;
            PoolRummyRulesScrollView.enabled = false;
            DealRummyRulesScrollView.enabled = false;
            RaiseRummyRulesScrollView.enabled = false;

            if (i == 0)
            {
                PointRummyRulesScrollView.enabled = true;
                PointRummyRulesScrollView.gameObject.transform.localScale = Vector3.one;
                // The points rules start at a fixed content offset rather than zero; the pool
                // rules use another fixed offset, while deals, raise and classic reset to zero.
                PointRummyRulesScrollView.content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -727.0015f);
                PoolRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                DealRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                RaiseRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                ClassicRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
            }
            else if (i == 1)
            {
                DealRummyRulesScrollView.enabled = true;
                DealRummyRulesScrollView.gameObject.transform.localScale = Vector3.one;
                DealRummyRulesScrollView.content.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                PointRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                PoolRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                RaiseRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                ClassicRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
            }
            else if (i == 2)
            {
                PoolRummyRulesScrollView.enabled = true;
                PoolRummyRulesScrollView.gameObject.transform.localScale = Vector3.one;
                PoolRummyRulesScrollView.content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -815.0008f);
                PointRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                DealRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                RaiseRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                ClassicRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
            }
            else if (i == 3)
            {
                RaiseRummyRulesScrollView.enabled = true;
                RaiseRummyRulesScrollView.gameObject.transform.localScale = Vector3.one;
                RaiseRummyRulesScrollView.content.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                PointRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                PoolRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                DealRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                ClassicRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
            }
            else if (i == 4)
            {
                ClassicRummyRulesScrollView.enabled = true;
                ClassicRummyRulesScrollView.gameObject.transform.localScale = Vector3.one;
                ClassicRummyRulesScrollView.content.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                PointRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                PoolRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                DealRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;
                RaiseRummyRulesScrollView.gameObject.transform.localScale = Vector3.zero;

            }
        }

        /// <summary>
        /// Hides settings, uses the current table sprite as the backdrop, opens the rules for the
        /// variant being played and hides the other variants' tabs.
        /// </summary>
        public void OpenHelpScreen()
        {
            // Stays 0 if typeOfRummy matches no case below; RummyRuleBtn is then not called, so
            // the views keep their previous state and only the first tab shows.
            int Ind = 0;
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color><b> ♦♦ Help ♦♦ </b></Color>");

            // Shows this screen by restoring its scale; CloseHelpScreen hides it again by scaling
            // to zero.
            transform.localScale = Vector3.one;
            Settings.Inst.CloseSetting();
            RulesBg.sprite = GameModeManager.Inst.Table;

            switch (GlobalClass.Inst.typeOfRummy)
            {
                case TypeOfRummy.POINTS_RUMMY:
                    RummyRuleBtn(0); Ind = 0;
                    break;
                case TypeOfRummy.DEALS_RUMMY:
                    RummyRuleBtn(1); Ind = 1;
                    break;
                case TypeOfRummy.POOL_RUMMY:
                    RummyRuleBtn(2); Ind = 2;
                    break;
                case TypeOfRummy.RAISE_RUMMY:
                    RummyRuleBtn(3); Ind = 3;
                    break;
                case TypeOfRummy.CLASSIC:
                    RummyRuleBtn(4); Ind = 4;
                    break;
            }

            // Example: in pool rummy Ind is 2, so entry 2 is scaled to one and every other entry
            // to zero, leaving a single tab visible.
            for (int i = 0; i < RummyTypeRuleBtnList.Count; i++)
            {
                if (i == Ind)
                {
                    RummyTypeRuleBtnList[i].transform.localScale = Vector3.one;
                }
                else
                {
                    RummyTypeRuleBtnList[i].transform.localScale = Vector3.zero;
                    Debug.Log("Disable");
                }
            }
        }

        public void CloseHelpScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.zero;
        }
    }
}
