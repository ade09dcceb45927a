// Rummy's global values: the current variant and mode, settings flags, resource folders, input checks, share and coin animations.
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    /// <summary>
    /// Values the whole game shares: which rummy variant and which mode (cash, practice, with
    /// friends) is being played, the sound and vibration flags, the Resources folders, and the
    /// checks the account forms run on what is typed.
    /// </summary>
    public class GlobalClass : MonoBehaviour
    {
        public static GlobalClass Inst;

        internal TypeOfRummy typeOfRummy = TypeOfRummy.POINTS_RUMMY;
        internal GameMode gameMode = GameMode.NONE;
        internal bool isMute;
        internal bool isVibrate;

        /// <summary>Links shared by the refer-and-earn buttons.</summary>
        public string FacebookURL = "https://www.cardportal.example/refer";
        public string WhatsappURL = "https://www.cardportal.example/refer";
        public string ReferAndEarnURL = "https://www.cardportal.example/refer";

        internal static string SpriteFolder = "Sprites/";
        internal static string DailyCoinFloder = "DailyBonus/";
        internal static string SettingFolder = "Settings/";
        internal static string PrefabFolder = "_Prefab/";

        /// <summary>
        /// The first copy is kept across scene loads, so the table plays the variant and mode
        /// chosen in the lobby; a later copy removes itself.
        /// </summary>
        void Awake()
        {
            if (Inst == null)
            {
                Inst = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (Inst != this)
            {
                Destroy(gameObject);
            }
        }

        #region Input checks
        /// <summary>At least 8 characters with at least one letter and one digit.</summary>
        internal static bool IsValidPass(string password)
        {
            if (string.IsNullOrEmpty(password) || password.Length < 8)
            {
                return false;
            }
            return Regex.IsMatch(password, "[A-Za-z]") && Regex.IsMatch(password, "[0-9]");
        }

        internal static bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }
            return Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[A-Za-z]{2,}$");
        }

        /// <summary>A 10-digit mobile number, with or without the +91 prefix.</summary>
        internal static bool IsMobileNumberAlso(string number)
        {
            if (string.IsNullOrEmpty(number))
            {
                return false;
            }
            return Regex.IsMatch(number.Trim(), @"^(\+91)?[0-9]{10}$");
        }

        /// <summary>A one-time code of six digits, one per box of the OTP screen.</summary>
        internal static bool IsValidOtp(string otp)
        {
            if (string.IsNullOrEmpty(otp))
            {
                return false;
            }
            return Regex.IsMatch(otp, "^[0-9]{6}$");
        }

        /// <summary>A PAN: five letters, four digits, one letter (e.g. ABCDE1234F).</summary>
        internal static bool IsValidPanCardNumer(string pan)
        {
            if (string.IsNullOrEmpty(pan))
            {
                return false;
            }
            return Regex.IsMatch(pan.Trim().ToUpper(), "^[A-Z]{5}[0-9]{4}[A-Z]$");
        }
        #endregion

        #region Share
        internal void FaceBookShare(string msg, string url)
        {
            ShareText(msg + url);
        }

        internal void WhatsAppShare(string msg, string url)
        {
            ShareText(msg + url);
        }

        internal void MsgShare(string msg, string url)
        {
            ShareText(msg + url);
        }

        internal void Share(string msg, string url)
        {
            ShareText(msg + url);
        }

        /// <summary>
        /// Opens the device's share sheet with the text, where the user picks the app. Other
        /// platforms have no share sheet and only log the text.
        /// </summary>
        void ShareText(string text)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
                intent.Call<AndroidJavaObject>("setAction", "android.intent.action.SEND");
                intent.Call<AndroidJavaObject>("setType", "text/plain");
                intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", text);
                AndroidJavaObject chooser = new AndroidJavaClass("android.content.Intent").CallStatic<AndroidJavaObject>("createChooser", intent, "Share");
                AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", chooser);
            }
            else
            {
                Debug.Log("Share: " + text);
            }
        }
        #endregion

        #region Animations
        /// <summary>
        /// Flies a handful of coins from one point to another under the given parent, one after
        /// the other; each coin is removed when it arrives. Run by the caller as a coroutine.
        /// </summary>
        internal IEnumerator CoinCollectBootAnimation(Vector3 from, Vector3 to, Transform parent, GameObject owner)
        {
            for (int i = 0; i < 8; i++)
            {
                GameObject coin = new GameObject("Coin");
                coin.transform.SetParent(parent, false);
                coin.AddComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "ic_rs");
                coin.transform.position = from;
                iTween.MoveTo(coin, iTween.Hash("position", to, "time", 0.5f, "easetype", iTween.EaseType.linear));
                Destroy(coin, 0.5f);
                yield return new WaitForSeconds(0.05f);
            }
        }

        /// <summary>
        /// Flies a copy of the object from one point to another (a raised value going to the
        /// header) and removes the copy when it arrives.
        /// </summary>
        internal void AnimationMovetoTarget(GameObject obj, Vector3 from, Vector3 to)
        {
            GameObject copy = Instantiate(obj, obj.transform.parent);
            copy.transform.position = from;
            iTween.MoveTo(copy, iTween.Hash("position", to, "time", 0.5f, "easetype", iTween.EaseType.linear));
            Destroy(copy, 0.5f);
        }
        #endregion
    }
}
