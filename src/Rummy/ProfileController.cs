/*
 * Drives the profile panel, which is shown and hidden by scaling its transform between one and
 * zero. Awake finds the panel's widgets by scene name, and OpenProfileScreen fills them from a
 * JSON record plus the cached user profile in GameManager. The edit button unlocks the name field
 * and the submit button sends the new name over the socket. Submit also writes the new name into
 * the dashboard and the cached profile, which OpenProfileScreen reads the next time it opens. The
 * picture goes through the ProfilePictureLoader on profilePIC, which prefers GameManager's cached
 * sprite over downloading.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class ProfileController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so if more than one instance exists, the one that woke last is the one
        /// other scripts reach.
        /// </summary>
        public static ProfileController Inst;
        /// <summary>
        /// Values assigned in the inspector are replaced in Awake by scene lookups.
        /// </summary>
        public GameObject editBtn;
        public GameObject submitBtn;
        public InputField editName;

        [Header("User Game Details")]
        public Text GamePlayed, GameWon, GameLost, editEmailId, editNumber;
     

        public GameObject noStatus, mailStatus;

        [Header("Profile Pic")]
        public Image profilePIC;

        internal string myFilePath = "";


        private void Awake()
        {
            Inst = this;
            // GameObject.Find returns null for missing or inactive objects, so any of these
            // chained calls then throws and the remaining fields stay unassigned.
            editBtn = GameObject.Find("editBtn").gameObject;
            submitBtn = GameObject.Find("submitBtn").gameObject;
            editName = GameObject.Find("updatePlayerName").GetComponent<InputField>();
            editEmailId = GameObject.Find("updatePlayerMail").GetComponent<Text>();
            editNumber = GameObject.Find("updatePlayerNo").GetComponent<Text>();
            GamePlayed = GameObject.Find("gamePlayNoText").GetComponent<Text>();
            GameWon = GameObject.Find("gameWonNoText").GetComponent<Text>();
            GameLost = GameObject.Find("gameLostNoText").GetComponent<Text>();
            profilePIC = GameObject.Find("profilePIC").GetComponent<Image>();
            // Unlike the lines above, a missing object here just leaves the field null; the
            // failure only shows later, when OpenProfileScreen touches it.
            noStatus = GameObject.Find("noStatus") as GameObject;
            mailStatus = GameObject.Find("mailStatus") as GameObject;
        }

        /// <summary>
        /// Expects Data to carry MobileVerify, EmailVerify, un, tWon, tloss, tGames, Email and
        /// MobileNumber, and shows the panel only after all of them are written.
        /// </summary>
        public void OpenProfileScreen(JSONObject Data)
        {
            RummySoundManager.Inst.OnClickBtnSound();
            // A sprite already downloaded elsewhere is reused, so no request is made.
            if (GameManager.Inst.MyProfielPic != null)
            {
                profilePIC.GetComponent<ProfilePictureLoader>().LoadIMG(GameManager.Inst.MyProfielPic);
            }
            else
            {
                // Any value containing "http" (which covers "https") is used as is; anything else
                // is taken as a path under S3URL. For example "pics/7.png" becomes S3URL +
                // "pics/7.png". Writing the result back keeps later calls from adding the prefix a
                // second time.
                if (!(GameManager.Inst._userProfile.UserProfilePicture.Contains("http") || GameManager.Inst._userProfile.UserProfilePicture.Contains("https")))
                {
                    GameManager.Inst._userProfile.UserProfilePicture = ELDAVEXConfig.Inst.S3URL + GameManager.Inst._userProfile.UserProfilePicture.Trim(ELDAVEXConfig.Inst.trim_char_arry);
                }
                profilePIC.GetComponent<ProfilePictureLoader>().LoadIMG(GameManager.Inst._userProfile.UserProfilePicture);

            }

            #region Verifyed
            // The field's text must parse as a boolean; any other text makes bool.Parse throw
            // FormatException and stops the rest of the method.
            if (bool.Parse(Data.GetField("MobileVerify").ToString()))
            {
                noStatus.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SpriteFolder + "lbl_verified", typeof(Sprite)) as Sprite;
                noStatus.transform.Find("noStatusText").GetComponent<Text>().text = "VERIFIED";
            }
            else
            {
                noStatus.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SpriteFolder + "lbl_pending", typeof(Sprite)) as Sprite;
                noStatus.transform.Find("noStatusText").GetComponent<Text>().text = "PENDING";
            }

            if (bool.Parse(Data.GetField("EmailVerify").ToString()))
            {
                mailStatus.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SpriteFolder + "lbl_verified", typeof(Sprite)) as Sprite;
                mailStatus.transform.Find("mailStatusText").GetComponent<Text>().text = "VERIFIED";
            }
            else
            {
                mailStatus.GetComponent<Image>().sprite = Resources.Load(GlobalClass.SpriteFolder + "lbl_pending", typeof(Sprite)) as Sprite;
                mailStatus.transform.Find("mailStatusText").GetComponent<Text>().text = "PENDING";
            }
            #endregion
            // Trimming removes the configured trim characters from both ends of the field's string
            // form before it is shown.
            editName.text = Data.GetField("un").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);

            if (GameManager.Inst.MyProfielPic != null)
            {
                profilePIC.GetComponent<ProfilePictureLoader>().LoadIMG(GameManager.Inst.MyProfielPic);
            }
            else
            {
                if (!(GameManager.Inst._userProfile.UserProfilePicture.Contains("http") || GameManager.Inst._userProfile.UserProfilePicture.Contains("https")))
                {
                    GameManager.Inst._userProfile.UserProfilePicture = ELDAVEXConfig.Inst.S3URL + GameManager.Inst._userProfile.UserProfilePicture.Trim(ELDAVEXConfig.Inst.trim_char_arry);
                }
                profilePIC.GetComponent<ProfilePictureLoader>().LoadIMG(GameManager.Inst._userProfile.UserProfilePicture);

            }
     

            // This overwrites the name set from Data above, so the displayed name comes from the
            // cached user profile, which a rename keeps up to date.
            editName.text = GameManager.Inst._userProfile.UserName;

            // The counts are shown exactly as their string form, without trimming.
            GameWon.text = Data.GetField("tWon").ToString();
            GameLost.text = Data.GetField("tloss").ToString();
            GamePlayed.text = Data.GetField("tGames").ToString();
            editEmailId.text = Data.GetField("Email").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            editNumber.text = Data.GetField("MobileNumber").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry);
            // Scale one makes the panel visible; CloseBtn sets it back to zero.
            transform.localScale = Vector3.one;

        }



        /// <summary>
        /// SelectAvatar.OpenAvatar plays no sound, so the click sound is played here.
        /// </summary>
        public void OpenSelectAvatar()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            SelectAvatar.Inst.OpenAvatar();
        }

        /// <summary>
        /// Only the loader decides whether the new sprite also reaches
        /// GameManager.Inst.MyProfielPic. It does so only when the image object is named
        /// profilePICDashboard.
        /// </summary>
        internal void UpdateProfile(string url)
        {
            profilePIC.GetComponent<ProfilePictureLoader>().LoadIMG(url);
        }

        /// <summary>
        /// Returns the buttons to the read-only layout: edit shown at its 0.2 scale and submit
        /// hidden.
        /// </summary>
        public void CloseBtn()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.zero;
            editBtn.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            submitBtn.transform.localScale = Vector3.zero;
        }

        /// <summary>
        /// Swaps the buttons so that only submit is shown while the name can be changed.
        /// </summary>
        public void onClickEditBtnButton()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            editName.interactable = true;
            editBtn.transform.localScale = Vector3.zero;
            submitBtn.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        }

        /// <summary>
        /// Empty text is rejected, but whitespace-only text passes the check. The dashboard label
        /// and the cached profile are updated right away, without waiting for any reply to the
        /// socket message.
        /// </summary>
        public void onClickSubmitBtnButton()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            if (!string.IsNullOrEmpty(editName.text))
            {
                SocketHendler.Inst.SendData(SocketEventManager.Inst.UUN(editName.text, ""));
                editName.interactable = false;
                editBtn.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                submitBtn.transform.localScale = Vector3.zero;
                DashBoard.Inst.UserTxt.text = editName.text;
                // OpenProfileScreen shows this cached name over the one in its Data, so this keeps
                // the new name on screen after the panel is reopened.
                GameManager.Inst._userProfile.UserName = editName.text;
            }
            else
            {
                ErrorMessage.Inst.OpenErrorPopUp("Please Enter Valid Data !!!", "Profile");
            }
        }

        public void OnEditName()
        {
            if (string.IsNullOrEmpty(editName.text))
                return;
        }

        /// <summary>
        /// Stores "UploadProfile" in GameManager.CameraOpenFrom and asks for camera permission only
        /// if it is not yet granted. The request returns at once, and nothing else happens in this
        /// method.
        /// </summary>
        public void OnTakeFromCamera()
        {
            Debug.Log("OnTakeFromCamera");
            GameManager.Inst.CameraOpenFrom = "UploadProfile";
            if (!UnityEngine.Android.Permission.HasUserAuthorizedPermission(UnityEngine.Android.Permission.Camera))
            {
                UnityEngine.Android.Permission.RequestUserPermission(UnityEngine.Android.Permission.Camera);
            }
        }

    }
}
