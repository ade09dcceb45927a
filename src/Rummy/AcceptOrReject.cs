/*
 * Shows a friend's game invitation in a popup and sends the player's answer back over the socket.
 * SetDataOfinviteFriend fills the labels and picture from a JSON payload, stores its "_id" field
 * and reveals the panel. AcceptInvitation or RejectInvitation then sends that stored id and hides
 * the panel again. Because the id is only set when data arrives, the data call has to come before
 * either answer.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Rummy
{
    public class AcceptOrReject : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so if several instances exist, the last one to wake is the one other code
        /// reaches.
        /// </summary>
        public static AcceptOrReject Inst;


        [Header("inviteFriend Profile Pic")]
        public Image profilePic;

        [Header("inviteFriend Name And Timer")]
        public Text inviteFriendName;
        public Text inviteFriendTimertxt;

        [Header("Internal Bg Text")]
        public Text InviteFriendRummytype;
        public Text InviteFriendMaxPlayer;
        public Text InviteFriendPointvalue;
        public string inviteFriend_notiId;

        void Awake()
        {
            Inst = this;

            // Each GameObject.Find looks up an active scene object by exact name; if it is
            // missing, GetComponent is called on null and Awake throws.
            profilePic = GameObject.Find("InviteFriendProPic").GetComponent<Image>();

            inviteFriendName = GameObject.Find("InviteFriendName").GetComponent<Text>();
            inviteFriendTimertxt = GameObject.Find("InviteFriendTimertxt").GetComponent<Text>();

            InviteFriendRummytype =  GameObject.Find("InviteFriendRummytype").GetComponent<Text>();
            InviteFriendMaxPlayer = GameObject.Find("InviteFriendMaxPlayer").GetComponent<Text>();
            InviteFriendPointvalue = GameObject.Find("InviteFriendPointvalue").GetComponent<Text>();

        }
      
        public void SetDataOfinviteFriend(JSONObject Data)
        {
            print("<Color><b> !♦ SINV Accept Or Rejecet Invitation♦! </b></Color>"+Data);
            RummySoundManager.Inst.OnNotificationSound();
            inviteFriendName.text = Data.GetField("sName").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            // A "gt" value of exactly "Points" is shown alone; any other value has " - " and "pt"
            // appended, so gt "A" with pt "B" shows "A - B".
            if (Data.GetField("gt").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry).Equals("Points"))
            {
                InviteFriendRummytype.text = Data.GetField("gt").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            }
            else
            {
                InviteFriendRummytype.text = Data.GetField("gt").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry) + " - " + Data.GetField("pt").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            }
            InviteFriendMaxPlayer.text = Data.GetField("ms").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            InviteFriendPointvalue.text = Data.GetField("bv").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry); ;
            // This id is what AcceptInvitation and RejectInvitation send, so it must be set before
            // either button is used.
            inviteFriend_notiId = Data.GetField("_id").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);

            string str = Data.GetField("pp").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);

            // Values without "http" are treated as relative paths, so "p.png" becomes S3URL +
            // "p.png".
            if (!str.Contains("http") && !str.Contains("https"))
            {
                str = ELDAVEXConfig.Inst.S3URL + str;
            }

            profilePic.GetComponent<ProfilePictureLoader>().LoadIMG(str);

            OpenAcceptOrReject();
        }

        public void AcceptInvitation()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            // The accept message carries the stored id, and the panel closes right after sending.
            SocketHendler.Inst.SendData(SocketEventManager.Inst.ACINV(inviteFriend_notiId));
            CloseAcceptOrReject();
        }

        public void RejectInvitation() {
            RummySoundManager.Inst.OnClickBtnSound();
            SocketHendler.Inst.SendData(SocketEventManager.Inst.RJINV(inviteFriend_notiId));
            CloseAcceptOrReject();
        }

        public void OpenAcceptOrReject()
        {
            // Visibility is toggled by scale rather than by deactivating, so the object stays
            // active and the names found in Awake stay valid.
            transform.localScale = Vector3.one;
        }
        public void CloseAcceptOrReject()
        {
            transform.localScale = Vector3.zero;
        }
    }
}
