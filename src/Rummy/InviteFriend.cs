/*
 * Builds the invite-friends list from a server message and sends invitations to everyone listed.
 * SetInviteFriendData clears old rows, creates one prefab row per entry in "list" and records each
 * trimmed "_id" in AllFriendUid. It shows a Facebook login button or a no-friends notice depending
 * on "ult", then opens the panel. SendInvitationtoAll later sends those ids through SINV. The
 * panel and notices are shown and hidden by localScale.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class InviteFriend : MonoBehaviour
    {
        public static InviteFriend Inst;
        public GameObject InviteFriendPrefab;
        public GameObject InviteFrndsListContent;
        public GameObject ThereisnoFriend;
        public GameObject FacebookLoginInviteBtn;
        private void Awake()
        {
            Inst = this;
            InviteFriendPrefab = Resources.Load(GlobalClass.PrefabFolder + "InviteFrndPrefab", typeof(GameObject)) as GameObject;
            InviteFrndsListContent = GameObject.Find("InviteFrndsListContent");
            ThereisnoFriend = GameObject.Find("ThereisnoFriend");
            FacebookLoginInviteBtn = GameObject.Find("FacebookLoginInviteBtn");
            // Both notices start hidden; SetInviteFriendData may show them, and only
            // CloseInviteFriend hides them again.
            ThereisnoFriend.transform.localScale = Vector3.zero;
            FacebookLoginInviteBtn.transform.localScale = Vector3.zero;
        }

        /// <summary>
        /// Holds the ids from the latest SetInviteFriendData call and is replaced at the start of
        /// every call, so an empty friend list leaves it an empty array.
        /// </summary>
        JSONObject AllFriendUid = new JSONObject(JSONObject.Type.ARRAY);
        public void SetInviteFriendData(JSONObject Data)
        {
            AllFriendUid = new JSONObject(JSONObject.Type.ARRAY);

            print("<Color=cyan>SetInviteFriendData </Color>" + Data);
            if (InviteFrndsListContent.transform.childCount > 0)
            {
                // Destroy removes the old rows at the end of the frame, so they are still under
                // the content while the new rows are added.
                DestroyPreviousData();

            }

            // An empty or "guest" login type shows the Facebook login button; this check does not
            // depend on whether the list has entries.
            if (Data.GetField("ult").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry).Equals("") || Data.GetField("ult").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry).Equals("guest"))
            {
                print("<Color=cyan>please login Wih Facebook Fb Btn 😀</Color>");
                FacebookLoginInviteBtn.transform.localScale = Vector3.one;
            }

            if (Data.GetField("list").Count > 0)
            {
                for (int i = 0; i < Data.GetField("list").Count; i++)
                {
                    print("<Color=cyan>User Name 😀</Color>" + Data.GetField("list")[i].GetField("un").ToString());
                    GameObject InvObj = Instantiate<GameObject>(InviteFriendPrefab, InviteFrndsListContent.transform);

                    InvObj.GetComponent<invitefriendData>().friendName.text = Data.GetField("list")[i].GetField("un").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    // frienduserid keeps the untrimmed JSON text of the id, while the row's id
                    // list and AllFriendUid get the trimmed value.
                    InvObj.GetComponent<invitefriendData>().frienduserid = Data.GetField("list")[i].GetField("_id").ToString();
                    InvObj.GetComponent<invitefriendData>().listOffrienduserid.Add(Data.GetField("list")[i].GetField("_id").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));

                    string URL = Data.GetField("list")[i].GetField("pp").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
                    // A picture path without "http" is treated as relative and prefixed with
                    // S3URL, e.g. "p/1.png" becomes S3URL + "p/1.png".
                    if (!URL.Contains("http") && !URL.Contains("https"))
                    {
                        URL = ELDAVEXConfig.Inst.S3URL + URL;
                    }
                    InvObj.GetComponent<invitefriendData>().profilePic.GetComponent<ProfilePictureLoader>().LoadIMG(URL);
                    AllFriendUid.Add(Data.GetField("list")[i].GetField("_id").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                }
            }

            // The no-friends notice appears only when the list is empty and the login type is
            // "FB"; a guest with no friends sees only the login button.
            if ((Data.GetField("list").Count <= 0) && Data.GetField("ult").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry).Equals("FB"))
            {
                print("<Color=cyan>you have no friend bro with Facebook 😀</Color>");
                ThereisnoFriend.transform.localScale = Vector3.one;
            }
            OpneInviteFriend();
        }

        public void DestroyPreviousData()
        {
            foreach (Transform item in InviteFrndsListContent.transform) Destroy(item.gameObject);
        }

        public void SendInvitationtoAll()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            SocketHendler.Inst.SendData(SocketEventManager.Inst.SINV(AllFriendUid));
        }

        public void FacebookLoginInvteFriend()
        {
            RummySoundManager.Inst.OnClickBtnSound();
        }
        public void OpneInviteFriend()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            // Both the parent and this object are scaled up, and CloseInviteFriend scales both
            // back down.
            transform.parent.localScale = Vector3.one;
            transform.localScale = Vector3.one;
        }

        public void CloseInviteFriend()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color=cyan>Close Invite Friend>>>>>>>> 😀</Color>");
            transform.parent.localScale = Vector3.zero;
            transform.localScale = Vector3.zero;
            ThereisnoFriend.transform.localScale = Vector3.zero;
            FacebookLoginInviteBtn.transform.localScale = Vector3.zero;
        }
    }
}
