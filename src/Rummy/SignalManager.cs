/*
 * Shows connection quality from heartbeat replies. OnReceiveHB marks the socket as running and
 * stamps the reply time. When the reply id matches Send_HB_I, it turns the round trip into a
 * latency that Shownetwork maps to a strong, medium or weak icon and text; a mismatched id shows
 * weak. Awake finds the indicator objects by name, and Start hides the indicator in tutorial mode.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class SignalManager : MonoBehaviour
    {
        public static SignalManager Inst;
        internal DateTime SendDateTime, ReceiveDateTime;
        internal TimeSpan travelTime;
        internal long pingTime, pongTime;

        public GameObject SignalIndicator_Bg, SignalImage;
        internal long Latency;
        [SerializeField]
        private Sprite noNetworkImage;
        void Awake()
        {
            Inst = this;
            SignalIndicator_Bg = GameObject.Find("SignalIndicator_Bg");
            SignalImage = GameObject.Find("Signal");
        }
        void Start()
        {
            if (GameManager.Inst._gameMode.Equals(GameModeType.Tutorial))
            {
                SignalIndicator_Bg.GetComponent<RectTransform>().localScale = Vector3.zero;
            }
        }
        /// <summary>
        /// Starts at -1, so until it is set to a sent heartbeat's id, only a reply with id -1
        /// produces a latency reading.
        /// </summary>
        internal int Send_HB_I = -1;
        internal void OnReceiveHB(JSONObject data)
        {            
            SocketHendler.Inst.isPongReceived = true;
            SocketHendler.Inst.socketState = SocketState.Running;
            ReceiveDateTime = System.DateTime.Now;
            // Latency is this Unix millisecond stamp minus pingTime, so pingTime must be recorded
            // the same way when the heartbeat is sent.
            pongTime = new DateTimeOffset(DateTime.Now).ToUnixTimeMilliseconds();
            long id = int.Parse(data.GetField("id").ToString());
            if (Send_HB_I == id)
            {
                Latency = pongTime - pingTime;
                Shownetwork(Latency);
                return;
            }
            // A mismatched id leaves the previous Latency value in the text.
            SetNetWork("weak");
        }

        internal void SetNetWork(string signalType)
        {
            SignalIndicator_Bg.transform.Find("Signal").GetComponent<Image>().sprite = GameModeManager.Inst.GetPlayingSprite(signalType);
            SignalIndicator_Bg.transform.Find("signalTxt").GetComponent<Text>().text = signalType;
            SignalIndicator_Bg.transform.Find("Latancy").GetComponent<Text>().text = Latency.ToString();
        }
        /// <summary>
        /// PONG_TIMEINTERVAL needs at least five ascending bounds, and each band includes its lower
        /// bound but not its upper one. With bounds 0, 100, 300, 600 and 1000, a 250 ms latency
        /// gives medium and 700 ms gives weak. Below the first bound, or at or above the last, the
        /// text is left as it is and the no-network sprite replaces the icon.
        /// </summary>
        public void Shownetwork(long Timeduration)
        {
            int index = 0;
            if (Timeduration >= GameManager.Inst.PONG_TIMEINTERVAL[0] && Timeduration < GameManager.Inst.PONG_TIMEINTERVAL[1])
            {
                index = 0;
                SetNetWork("strong");
            }
            else if (Timeduration >= GameManager.Inst.PONG_TIMEINTERVAL[1] && Timeduration < GameManager.Inst.PONG_TIMEINTERVAL[2])
            {
                SetNetWork("medium");

                index = 1;
            }
            else if (Timeduration >= GameManager.Inst.PONG_TIMEINTERVAL[2] && Timeduration < GameManager.Inst.PONG_TIMEINTERVAL[3])
            {
                SetNetWork("weak");

                index = 2;
            }
            else if (Timeduration >= GameManager.Inst.PONG_TIMEINTERVAL[3] && Timeduration < GameManager.Inst.PONG_TIMEINTERVAL[4])
            {
                SetNetWork("weak");

                index = 3;
            }
            else
            {
                index = 4;
            }
            if (index == 4)
            {
                ShowNoNetworkImage();
            }
        }
        public void ShowNoNetworkImage()
        {
            UnityEngine.UI.Image image = SignalImage.GetComponent<UnityEngine.UI.Image>();
            image.sprite = noNetworkImage;
            image.color = Color.white;
        }
    }
}
