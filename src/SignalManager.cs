/*
 * Turns heartbeat replies into a signal-strength indicator. Awake finds the indicator objects by
 * name. OnReceiveHB times a reply that answers Send_HB_I against pingTime, and Shownetwork maps
 * that time to a band drawn by SetNetWork or ShowNoNetworkImage.
 */
using BestHTTP.SocketIO;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignalManager : MonoBehaviour
{
    public static SignalManager Inst;

    internal DateTime SendDateTime;
    internal DateTime ReceiveDateTime;
    internal TimeSpan travelTime;
    internal long pingTime;
    internal long pongTime;

    public GameObject SignalIndicator_Bg;
    public GameObject SignalImage;
    internal int Send_HB_I = -1;
    internal long Latency;

    [SerializeField] private Sprite noNetworkImage;
    public List<Sprite> PlayingPngs = new List<Sprite>();

    /// <summary>
    /// Band edges in milliseconds: 0–99 strong, 100–299 medium, 300–999 weak, and anything else,
    /// including negative values, shows the no-network sprite.
    /// </summary>
    internal List<int> PONG_TIMEINTERVAL = new List<int> { 0, 100, 300, 600, 1000 };

    private void Awake()
    {
        Inst = this;
        // Scene lookups replace any inspector values and leave null when no object has that name.
        SignalIndicator_Bg = GameObject.Find("SignalIndicator_Bg");
        SignalImage = GameObject.Find("Signal");
    }

    internal void OnReceiveHB(JSONObject data)
    {
        Socket_Connection.Instance.isPongReceived = true;
        Socket_Connection.Instance.socketState = Socket_Connection.SocketState.Running;
        ReceiveDateTime = DateTime.Now;
        pongTime = new DateTimeOffset(DateTime.Now).ToUnixTimeMilliseconds();
        long id = int.Parse(data.GetField("id").ToString());
        // Send_HB_I starts at -1, so only a reply to the last numbered heartbeat is timed; any
        // other id shows weak and leaves Latency unchanged.
        if (Send_HB_I == id)
        {
            Latency = pongTime - pingTime;
            Shownetwork(Latency);
        }
        else
        {
            SetNetWork("weak");
        }
    }

    internal void SetNetWork(string signalType)
    {

        SignalIndicator_Bg.transform.Find("Signal").GetComponent<Image>().sprite = GetPlayingSprite(signalType);
        SignalIndicator_Bg.transform.Find("signalTxt").GetComponent<Text>().text = signalType;
        // After a mismatched reply this shows the previously stored Latency.
        SignalIndicator_Bg.transform.Find("Latancy").GetComponent<Text>().text = Latency.ToString();
    }

    internal Sprite GetPlayingSprite(string SpriteName)
    {
        // Matches on sprite name, so PlayingPngs needs sprites named strong, medium and weak; Find
        // returns null otherwise.
        return PlayingPngs.Find((Sprite x) => x.name == SpriteName);
    }
    public void Shownetwork(long Timeduration)
    {
        // Example: 250 ms fails the first test because it is not below 100, then passes the second
        // and gives medium.
        if (Timeduration >= PONG_TIMEINTERVAL[0] && Timeduration < PONG_TIMEINTERVAL[1])
        {
            SetNetWork("strong");
        }
        else if (Timeduration >= PONG_TIMEINTERVAL[1] && Timeduration < PONG_TIMEINTERVAL[2])
        {
            SetNetWork("medium");
        }
        else if (Timeduration >= PONG_TIMEINTERVAL[2] && Timeduration < PONG_TIMEINTERVAL[3])
        {
            SetNetWork("weak");
        }
        else if (Timeduration >= PONG_TIMEINTERVAL[3] && Timeduration < PONG_TIMEINTERVAL[4])
        {
            SetNetWork("weak");
        }
        else
        {
            ShowNoNetworkImage();
        }
    }

    public void ShowNoNetworkImage()
    {
        UnityEngine.UI.Image img = SignalImage.GetComponent<UnityEngine.UI.Image>();
        img.sprite = noNetworkImage;
        img.color = Color.white;
    }

}
