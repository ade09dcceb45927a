/*
 * Holds connection settings as a scene singleton. Awake takes the socket base URL from the sign-up
 * data, derives the picture URL and records the device type and id. Start then either opens the
 * socket through SocketHendler or reveals the no-internet panel, so it relies on BaseURL already
 * being set by Awake. A static helper unpacks a padded Base64 text format, and CheckHTTPCall is a
 * second entry point that builds a socket URL before connecting.
 */
using BestHTTP;
using System;
using System.Text;
using UnityEngine;
using DG.Tweening;

namespace Rummy
{
    public class ELDAVEXConfig : MonoBehaviour
    {
        public static ELDAVEXConfig Inst;
        [SerializeField]
        private ServerType _serverType;
        [SerializeField]
        private ConnectionType _connectionType;
        internal ServerConfig _serverConfig;

        public string DEVICE_ID = "", DEVICE_TYPE = "";
        /// <summary>
        /// Strips the double quotes that JSONObject.ToString wraps around string values; the other
        /// classes trim with this array before parsing field text.
        /// </summary>
        internal char[] trim_char_arry = new char[] { '"' };
        public string BaseURL = "";
        internal string ServerUrl = "";
        internal string S3URL = "";
        internal string connectionTyp = "";
        internal string DeviceId = "";
        internal float Version = 0.1f;

        internal string[] _allserver = {
            "https://game-server.example:8034",
            "https://cluster.example:32274",
            "http://172.20.50.36:3005",
            "http://192.168.100.141:3000"
    };
        private void Awake()
        {
            // The first instance becomes Inst, and a later copy destroys its own GameObject.
            if (Inst == null)
            {
                Inst = this;
            }
            else
            {
                Destroy(gameObject);
            }
            BaseURL = CallbackTarget.Instance.signUpData.socketURL;
            // Pictures named by a relative path are served by the same server.
            S3URL = BaseURL + "/";
            // Only iOS leaves DEVICE_ID empty. Every other platform, the editor included, reports
            // the unique device identifier, and any platform other than Android and iOS is
            // labelled "Android" with a capital A.
            if (Application.platform == RuntimePlatform.Android)
            {
                DEVICE_TYPE = "android";
                DEVICE_ID = SystemInfo.deviceUniqueIdentifier;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                DEVICE_TYPE = "ios";
            }
            else
            {
                DEVICE_TYPE = "Android";
                DEVICE_ID = UnityEngine.SystemInfo.deviceUniqueIdentifier;
            }

            // Websocket maps to "Local" and every other connection type maps to "Dev".
            if (_connectionType.Equals(ConnectionType.Websocket))
            {
                connectionTyp = "Local";
            }
            else
                connectionTyp = "Dev";
        }
        private void Start()
        {
           // internetReachability reflects only whether a network type is available, so true does
           // not prove the server answers.
           Debug.LogError("Is interNet Available>>>>>>>>>>>>" + IsInternetConnection());
           if(IsInternetConnection())
                SocketHendler.Inst.SocketConnectionStart(BaseURL);
            else
            {
                // The panel is looked up by name on each call and shown by scaling it to one.
                GameObject.Find("im_no_internet").transform.localScale = Vector3.one;
            }
        }
    

        //decode the input string
        static int nxtPos = 10;
        /// <summary>
        /// Keeps blocks of up to ten characters, starting at index 1, and drops the one character
        /// after each block, then Base64-decodes the joined text as UTF-8. For a 25-character input
        /// it keeps 1–10, 12–21 and 23–24, which is 22 characters in all. Any failure, such as a
        /// null input or invalid Base64, returns null instead of throwing.
        /// </summary>
        public static string decode(string stringToDecode)
        {
            try
            {
                string newString = "";
                int charLoc = 1;
                while (charLoc < stringToDecode.Length)
                {
                    int cL = charLoc + nxtPos < stringToDecode.Length ? 10 : stringToDecode.Length -
                    charLoc;
                    newString += stringToDecode.Substring(charLoc, cL);
                    charLoc += nxtPos + 1;
                }
                byte[] encodedDataAsBytes = System.Convert.FromBase64String(newString);

                string returnValue = System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
                return returnValue;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal void CheckHTTPCall()
        {
            // Every server type except Local gets the secure wss scheme. ServerUrl is only stored
            // here, and the connection itself is started from BaseURL.
            if (_serverType != ServerType.Local)
            {
                ServerUrl = "wss://" + BaseURL + "socket.io/?EIO=4&transport=websocket";
            }
            else
            {
                ServerUrl = "ws://" + BaseURL + "socket.io/?EIO=4&transport=websocket";
            }
           
            SocketHendler.Inst.SocketConnectionStart(ELDAVEXConfig.Inst.BaseURL);
        }

        public bool IsInternetConnection()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

    }
    public class ServerConfig
    {
        public float AV = 0.0f;
        public float IV = 0.0f;
        public bool AFDNV = false;
        public bool IFDNV = false;
        public bool m_Mode = false;
        public int removeAfter = 0;
        public int startAfter = 0;
    }
}
