/*
 * Controls the in-game settings side panel. It slides the panel in and out with iTween, reskins
 * its icons to match the table colour, hides options that do not apply to the current rummy type
 * or mode, and turns button clicks into socket requests. Replies come back through
 * OnReceiveSwitchTableInfo, which opens the switch confirmation, and OnReceiveRefreshGame, which
 * merges the player's card groups. The open or closed state is not stored; it is read from the
 * anchored x position, where below 1 means open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class Settings : MonoBehaviour
    {
        public static Settings Inst;

        public GameObject settings_Bg, 
            SwitchTable,
            StandUp, 
            GameSetting, 
            GameInformation,
            RefreshGameTable, 
            ReportAProblem, LastDeal, CloseBtn,TableBG;

        void Awake()
        {
            // Each new instance overwrites Inst.
            Inst = this;
        }

        /// <summary>
        /// Every sprite path is "Settings/" plus a prefix and the colour; with _Color "blue", the
        /// background loads Settings/bg_blue and each bottom line loads Settings/line_blue.
        /// Resources.Load yields null for a missing sprite, which blanks that image. A missing
        /// named object throws instead, and the exception is logged, leaving every icon after it
        /// unchanged.
        /// </summary>
        internal void SetSettingIconBasedOnTableTheme(string _Color)
        {
            try
            {
                string SightLine = "line_" + _Color;
                string nameofBg = "bg_" + _Color;
                // The table background uses GameModeManager's current table sprite rather than a
                // colour-named one.
                TableBG.GetComponent<Image>().sprite = GameModeManager.Inst.Table;
                settings_Bg.GetComponent<Image>().sprite = Resources.Load("Settings/" + nameofBg, typeof(Sprite)) as Sprite;

                //Switch
                string Switch = "switch_" + _Color;
                GameObject.Find("switchTableicon").GetComponent<Image>().sprite = Resources.Load("Settings/" + Switch, typeof(Sprite)) as Sprite;
                GameObject.Find("switchTableBottomLine").GetComponent<Image>().sprite = Resources.Load("Settings/" + SightLine, typeof(Sprite)) as Sprite;

                //StandUp
                string standup = "standup_" + _Color;
                GameObject.Find("standUpicon").GetComponent<Image>().sprite = Resources.Load("Settings/" + standup, typeof(Sprite)) as Sprite;
                GameObject.Find("standUpBottomLine").GetComponent<Image>().sprite = Resources.Load("Settings/" + SightLine, typeof(Sprite)) as Sprite;

                //Settings
                string settings = "settings_" + _Color;
                GameObject.Find("gameSettingicon").GetComponent<Image>().sprite = Resources.Load("Settings/" + settings, typeof(Sprite)) as Sprite;
                GameObject.Find("gameSettingBottomLine").GetComponent<Image>().sprite = Resources.Load("Settings/" + SightLine, typeof(Sprite)) as Sprite;

                //GameInformation
                string info = "info_" + _Color;
                GameObject.Find("gameInformationicon").GetComponent<Image>().sprite = Resources.Load("Settings/" + info, typeof(Sprite)) as Sprite;
                GameObject.Find("gameInformationBottomLine").GetComponent<Image>().sprite = Resources.Load("Settings/" + SightLine, typeof(Sprite)) as Sprite;

                //RefreshGame
                string refresh = "refresh_" + _Color;
                GameObject.Find("refreshGameicon").GetComponent<Image>().sprite = Resources.Load("Settings/" + refresh, typeof(Sprite)) as Sprite;
                GameObject.Find("refreshGameBottomLine").GetComponent<Image>().sprite = Resources.Load("Settings/" + SightLine, typeof(Sprite)) as Sprite;
                //reportAproblem
                String report = "report_" + _Color;
                GameObject.Find("reportAproblemicon").GetComponent<Image>().sprite = Resources.Load("Settings/" + report, typeof(Sprite)) as Sprite;
                GameObject.Find("reportAproblemBottomLine").GetComponent<Image>().sprite = Resources.Load("Settings/" + SightLine, typeof(Sprite)) as Sprite;

                //LastDeal
                String lastdeal = "lastdeal_" + _Color;
                // Last deal has no bottom line to recolour.
                GameObject.Find("lastDealicon").GetComponent<Image>().sprite = Resources.Load("Settings/" + lastdeal, typeof(Sprite)) as Sprite;

                //close
                String close = "close_" + _Color;
                CloseBtn.GetComponent<Image>().sprite = Resources.Load("Settings/" + close, typeof(Sprite)) as Sprite;

            }
            catch (Exception e)
            {
                Debug.LogError("Setting Error>>>>>>>>>>>" + e);
            }
        }

        /// <summary>
        /// Only hides options and never re-shows them. Deals and raise rummy hide stand up, while
        /// points rummy hides it only at two seats or fewer, so a six-seat points table keeps it.
        /// Playing with friends then hides both stand up and switch table, whatever the rummy type.
        /// </summary>
        internal void SetSettingsOptionBasedOnRummyType()
        {
            switch (GlobalClass.Inst.typeOfRummy)
            {
                case TypeOfRummy.DEALS_RUMMY:
                case TypeOfRummy.RAISE_RUMMY:
                    EnableStanUp(false);
                    break;
                case TypeOfRummy.POINTS_RUMMY:
                    Debug.LogError("<Color=red> in the Point Rummy Disable Stand up   </Color>" + GameManager.Inst.MaximumSeatOnTable);
                    if (GameManager.Inst.MaximumSeatOnTable <= 2)
                        EnableStanUp(false);
                    break;
            }

            if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND))
            {
                EnableStanUp(false);
                EnableSwitch(false);
            }
        }
        /// <summary>
        /// Button names must match these case labels exactly; an unknown name only plays the click
        /// sound. Most actions slide the panel closed first. GameInformation and ReportAProblem
        /// send their request with the panel left open, and the report form's SetReport closes it
        /// when it runs.
        /// </summary>
        public void OnClickButton(string btnName)
        {
            RummySoundManager.Inst.OnClickBtnSound();
            switch (btnName)
            {
                case "SwitchTable":
                    CloseSetting();
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.SWINF());
                    break;
                case "StandUp":
                    CloseSetting();
                    PlayingPopUp.Inst.SetStandUpPopUp();
                    break;
                case "Close":
                    CloseSetting();
                    break;
                case "GameInformation":
                    
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTI());
                    break;
                case "ReportAProblem":
                    
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.RPD());
                    break;
                case "GameSetting":
                    CloseSetting();
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.GS());
                    
                    break;
                case "LastDeal":
                    CloseSetting();
                SocketHendler.Inst.SendData(SocketEventManager.Inst.LASTDEAL());
                    break;
                case "RefreshGameTable":
                    
                    CloseSetting();
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.REFRESH());
                    break;
            }
        }
        internal void EnableStanUp(bool isEnable)
        {
            // Failures such as an unassigned StandUp are swallowed here, unlike EnableSwitch,
            // which throws.
            try { StandUp.SetActive(isEnable); } catch { }
        }
        internal void EnableSwitch(bool isEnable)
        {
            SwitchTable.SetActive(isEnable);
        }
        internal void OnReceiveSwitchTableInfo(JSONObject data)
        {
            // chips arrives quoted, so it is trimmed before int.Parse; a non-integer value throws
            // and no popup opens.
            int _bootValue = int.Parse(data.GetField("chips").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
            PlayingPopUp.Inst.SetSwitchConfirmPopUp(_bootValue);
        }
        internal void OpenSettigs()
        {
            // Closed rests at x 168 and open at x -144.3. Anything above 1 counts as closed and
            // tweens open over 0.2 seconds.
            if (GetComponent<RectTransform>().anchoredPosition.x > 1)// open
            {
                Vector2 _temFirst = new Vector2(-144.3f, GetComponent<RectTransform>().anchoredPosition.y);
                iTween.ValueTo(gameObject, iTween.Hash("from", this.GetComponent<RectTransform>().anchoredPosition, "to", _temFirst, "time", 0.2f, "onupdatetarget", gameObject, "onupdate", "O_Menu"));
            }
            else//close
            {
                CloseSetting();
            }
        }
        internal void CloseSetting()
        {
            // Does nothing unless x is below 1. A second close, or a close while an opening tween
            // is still above 1, has no effect.
            if (GetComponent<RectTransform>().anchoredPosition.x < 1)
            {
                Vector2 _temFirst = new Vector2(168f, GetComponent<RectTransform>().anchoredPosition.y);
                iTween.ValueTo(gameObject, iTween.Hash("from", GetComponent<RectTransform>().anchoredPosition, "to", _temFirst, "time", 0.2f, "onupdatetarget", gameObject, "onupdate", "O_Menu"));
            }            
        }
        /// <summary>
        /// iTween calls this by the name given as onupdate on every tween step, so renaming it
        /// stops the slide animation.
        /// </summary>
        private void O_Menu(Vector2 val)
        {
            GetComponent<RectTransform>().anchoredPosition = val;
        }

        /// <summary>
        /// Flattens all card groups into one group, keeping their order, then re-lays out the hand;
        /// groups [a, b] and [c] become the single group [a, b, c].
        /// </summary>
        internal void OnReceiveRefreshGame(JSONObject data)
        {
            System.Collections.Generic.List<System.Collections.Generic.List<CardController>> temp_card_list = new System.Collections.Generic.List<System.Collections.Generic.List<CardController>>();
            System.Collections.Generic.List<CardController> TempCardList = new System.Collections.Generic.List<CardController>();

            for (int i = 0; i < PlayerController.Inst.card_group_list.Count; i++)
            {
                for (int j = 0; j < PlayerController.Inst.card_group_list[i].Count; j++)
                {
                    TempCardList.Add(PlayerController.Inst.card_group_list[i][j]);
                }
            }

            temp_card_list.Add(TempCardList);
            // Clear empties the old list object before it is replaced, so anything still holding
            // that reference sees no groups.
            PlayerController.Inst.card_group_list.Clear();
            PlayerController.Inst.card_group_list = new System.Collections.Generic.List<System.Collections.Generic.List<CardController>>();
            PlayerController.Inst.card_group_list = temp_card_list;
            PlayerController.Inst.CardArrangement();
            // sort arrives quoted and must read true or false. True shows the sort button, while
            // false leaves its current visibility unchanged here.
            GameManager.Inst.canSortBtnVisible = bool.Parse(data.GetField("sort").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));

            if (GameManager.Inst.canSortBtnVisible)
            {
                PlayingUI.Inst.ShowShortBtn(Vector3.one);
            }

        }
    }
}
