/*
 * Shows a friend or global leaderboard received from the server. Opening the screen or switching
 * tabs sends an LB request over the socket. The reply goes to SetLearderBoardData, which rebuilds
 * one prefab row per entry in "resp" with rank, name, club, score, picture, striped background and
 * top-three trophy. It fills the separate user row when a name matches the player, and only then
 * shows the screen and enables scrolling. The user row and the shorter viewport apply to the
 * friend tab only.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class LeaderBoard : MonoBehaviour
    {
        public static LeaderBoard Inst;
        public ScrollRect Leader_DataScrollView;
        [Header("LeaderboardObject")]
        public GameObject leaderBoardDataPrefab;
        public GameObject LeaderContent;
        [Header("Global And Friend Button")]
        public GameObject Friend_Global_Header;
        public List<Image> Friend_Global_BtnList = new List<Image>();
        //User Leader Baorad Data
        [Header("LeaderBoardUserData")]
        public GameObject UserLeaderbaordData;
        public GameObject ProfilePictureLB;

        /// <summary>
        /// Strips double quotes from values taken with ToString; used here for names and clubs,
        /// while picture URLs use ELDAVEXConfig.Inst.trim_char_arry.
        /// </summary>
        internal char[] trim_char_arry = new char[] { '\"' };

        private void Awake()
        {
            Inst = this;
            leaderBoardDataPrefab = Resources.Load(GlobalClass.PrefabFolder + "LeaderBoardData", typeof(GameObject)) as GameObject;
            UserLeaderbaordData = GameObject.Find("UserLeaderBoardData");
            LeaderContent = GameObject.Find("LeaderContent");
            ProfilePictureLB = GameObject.Find("ProfilePictureLB");
            Friend_Global_Header = GameObject.Find("Friend_Global_Header");
            Leader_DataScrollView = GameObject.Find("LeaderBoardScrollView").GetComponent<ScrollRect>();
            // Scrolling stays off until a reply has been built into rows.
            Leader_DataScrollView.enabled = false;
            // The header's child order sets the tab index that SetButtonSprite takes: child 0 is
            // the friend tab and child 1 the global tab.
            for (int i = 0; i < Friend_Global_Header.transform.childCount; i++)
            {
                Friend_Global_BtnList.Add(Friend_Global_Header.transform.GetChild(i).GetComponent<Image>());
            }
        }

        private void Start()
        {
            // Runs after every Awake, so the scroll view is already found; each row cell is as
            // wide as the viewport and 60 units tall, e.g. a 720-wide viewport gives 720 by 60
            // cells.
            Leader_DataScrollView.content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(Leader_DataScrollView.viewport.rect.width, 60);
        }

        /// <summary>
        /// Tab a gets the active sprite and every other tab the normal one; an a other than 0 or 1
        /// still updates the sprites but sends no request.
        /// </summary>
        public void SetButtonSprite(int a)
        {
            RummySoundManager.Inst.OnClickBtnSound();
            for (int i = 0; i < Friend_Global_BtnList.Count; i++)
            {
                if (a == i)
                {
                    Friend_Global_Header.transform.GetChild(i).transform.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "tabs_active");
                }
                else
                {
                    Friend_Global_Header.transform.GetChild(i).transform.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "tabs_normal");
                }
            }

            if (a == 0)
            {
                print("Friend Leaderboard Data ");
                SocketHendler.Inst.SendData(SocketEventManager.Inst.LB("friend"));

                UserLeaderbaordData.transform.localScale = Vector3.one;

                DestroyPreviousData();
                // Shrinks the viewport height by 65 against its anchors while the user row is
                // visible; the global tab sets it back to zero.
                Leader_DataScrollView.viewport.sizeDelta = new Vector2(0, -65);
            }
            else if (a == 1)
            {

                print("Global Leaderboard Data ");

                UserLeaderbaordData.transform.localScale = Vector3.zero;

                SocketHendler.Inst.SendData(SocketEventManager.Inst.LB("global"));
                DestroyPreviousData();
                Leader_DataScrollView.viewport.sizeDelta = Vector2.zero;
            }
        }
        public void SetLearderBoardData(JSONObject Data)
        {
            print("--------------->" + Data.GetField("resp").Count);
            try
            {
                if (LeaderContent.transform.childCount > 0)
                {
                    DestroyPreviousData();
                }

                // The player's own picture comes from MyProfielPic when that is set; otherwise it
                // comes from the profile URL, which is prefixed with S3URL when it lacks "http"
                // and stored back in the profile in that form.
                if (GameManager.Inst.MyProfielPic != null)
                {
                    ProfilePictureLB.GetComponent<ProfilePictureLoader>().LoadIMG(GameManager.Inst.MyProfielPic);
                }
                else
                {
                    if (!GameManager.Inst._userProfile.UserProfilePicture.Contains("http") && !GameManager.Inst._userProfile.UserProfilePicture.Contains("https"))
                    {
                        GameManager.Inst._userProfile.UserProfilePicture = ELDAVEXConfig.Inst.S3URL + GameManager.Inst._userProfile.UserProfilePicture.Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    }
                    ProfilePictureLB.GetComponent<ProfilePictureLoader>().LoadIMG(GameManager.Inst._userProfile.UserProfilePicture);
                }

                JSONObject resp = new JSONObject(JSONObject.Type.ARRAY);
                resp = Data.GetField("resp");
                for (int i = 0; i < resp.Count; i++)
                {
                    // Rank is the position in "resp" plus one, so the server's order is the
                    // displayed ranking, e.g. the third entry shows rank 3.
                    GameObject LBObj = Instantiate<GameObject>(leaderBoardDataPrefab, LeaderContent.transform);
                    LBObj.GetComponent<LeaderBoardData>().Ranktxt.text = (i + 1).ToString();
                    LBObj.GetComponent<LeaderBoardData>().UserNametxt.text = resp[i].GetField("un").ToString().Trim(trim_char_arry);
                    LBObj.GetComponent<LeaderBoardData>().ClubIconTxt.text = resp[i].GetField("club").ToString().Trim(trim_char_arry);
                    LBObj.GetComponent<LeaderBoardData>().UserRstxt.text = resp[i].GetField("counters").GetField("lvc").ToString();

                    LBObj.GetComponent<LeaderBoardData>().ProfileURL = resp[i].GetField("pp").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    if (!LBObj.GetComponent<LeaderBoardData>().ProfileURL.Contains("http") && !LBObj.GetComponent<LeaderBoardData>().ProfileURL.Contains("https"))
                    {
                        LBObj.GetComponent<LeaderBoardData>().ProfileURL = ELDAVEXConfig.Inst.S3URL + LBObj.GetComponent<LeaderBoardData>().ProfileURL;
                    }
                    LBObj.GetComponent<LeaderBoardData>().UserDp.GetComponent<ProfilePictureLoader>().LoadIMG(LBObj.GetComponent<LeaderBoardData>().ProfileURL);

                    // Even indices get line_01 and odd ones line_02, so rank 1 uses line_01, rank
                    // 2 line_02, and so on.
                    if ((i % 2) == 0)
                    {
                        LBObj.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "line_01");
                    }
                    else
                    {
                        LBObj.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "line_02");
                    }

                    // The player is found by exact user name; if no entry matches, the user row
                    // keeps whatever it showed before. The matching entry is passed on as a copy
                    // made by re-parsing its text.
                    if (GameManager.Inst._userProfile.UserName.Equals(resp[i].GetField("un").ToString().Trim(trim_char_arry)))
                    {
                        print("User Data  match i Leader Board Data " + resp[i]);
                        JSONObject obj = new JSONObject(resp[i].ToString());
                        SetUserLeaderBoardData(obj, i);
                    }

                    // Indices 0, 1 and 2 get gold, silver and bronze trophies; from index 3 on,
                    // the sprite is cleared and the icon is hidden by scale.
                    if (i == 0)
                    {
                        LBObj.GetComponent<LeaderBoardData>().Trophie.sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "trophy_gold");
                    }
                    else if (i == 1)
                    {
                        LBObj.GetComponent<LeaderBoardData>().Trophie.sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "trophy_silver");
                    }
                    else if (i == 2)
                    {
                        LBObj.GetComponent<LeaderBoardData>().Trophie.sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "trophy_bronze");
                    }
                    else
                    {
                        LBObj.GetComponent<LeaderBoardData>().Trophie.sprite = null;
                        LBObj.transform.Find("TrophieIcon").transform.localScale = Vector3.zero;
                    }

                }
                // Scrolls back to the top before the screen is shown and scrolling is enabled.
                LeaderContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                transform.localScale = Vector3.one;
                Leader_DataScrollView.enabled = true;
            }
            catch (Exception e)
            {
                // A failure in the loop keeps the rows built so far and, because showing happens
                // at the end of the try, does not open the screen.
                Debug.LogError("<Color=yellow>LeaderBoard Error>>>>>>>>></Color>" + e);
            }
        }

        /// <summary>
        /// userRank is zero-based like the loop index and is shown plus one.
        /// </summary>
        public void SetUserLeaderBoardData(JSONObject userData, int userRank)
        {
            UserLeaderbaordData.GetComponent<LeaderBoardData>().Ranktxt.text = (userRank + 1).ToString();
            UserLeaderbaordData.GetComponent<LeaderBoardData>().UserNametxt.text = userData.GetField("un").ToString().Trim(trim_char_arry);
            UserLeaderbaordData.GetComponent<LeaderBoardData>().ClubIconTxt.text = userData.GetField("club").ToString().Trim(trim_char_arry);
            UserLeaderbaordData.GetComponent<LeaderBoardData>().UserRstxt.text = userData.GetField("counters").GetField("lvc").ToString();
        }

        public void DestroyPreviousData()
        {
            // Destroy takes effect at the end of the frame.
            foreach (Transform item in LeaderContent.transform) Destroy(item.gameObject);
        }

        /// <summary>
        /// Opening does not show the screen itself; it becomes visible when the server reply is
        /// built.
        /// </summary>
        public void OpenLeaderBoardScreen()
        {
            // Always requests the friend board; tab sprites, user-row visibility and viewport size
            // stay as SetButtonSprite last left them.
            RummySoundManager.Inst.OnClickBtnSound();
            SocketHendler.Inst.SendData(SocketEventManager.Inst.LB("friend"));
        }

        public void CloseLeaderBoardScreen()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.zero;
            Leader_DataScrollView.enabled = false;
        }
    }

}
