/*
 * Measures round-trip latency to the game socket and shows it as a signal-strength indicator. A
 * coroutine started in Start sends a numbered heartbeat every PING_INTERVAL seconds while the
 * socket is open or running, and it records the send time. OnReceiveHB stamps the reply time. If
 * the reply's id matches the latest counter, it turns the gap into a strength band through
 * Shownetwork and SetNetWork, which swap the indicator sprite and labels.
 */
using CallBreak.Socket;
using CallBreak.SocketType;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CallBreak.GamePlay
{
public class SignalManager : MonoBehaviour
{
    public static SignalManager Instance;
    /// <summary>
    /// Heartbeat counter. It is incremented before each send, so ids start at 1, and it is compared
    /// against the id echoed back.
    /// </summary>
    int Send_HB_I = 0;
    internal DateTime SendDateTime;
    internal DateTime ReceiveDateTime;
    internal TimeSpan travelTime;
    internal long pingTime;
    internal long pongTime;
    public GameObject SignalIndicator_Bg;
    public GameObject SignalImage;
    internal long Latency;
    [SerializeField] private Sprite noNetworkImage;
    /// <summary>
    /// Ascending latency bounds in milliseconds. Shownetwork reads indices 0 to 4, so the list
    /// needs at least five entries.
    /// </summary>
    [SerializeField] private List<int> PONG_TIMEINTERVAL;
    [SerializeField] List<Sprite> NetworkPNGs;
    private void Awake()
    {
        // Assigned without a check, so the last instance to wake wins. The Find calls replace any
        // Inspector references with the scene objects that have these exact names.
        Instance = this;
        SignalIndicator_Bg = GameObject.Find("SignalIndicator_Bg");
        SignalImage = GameObject.Find("Signal");


    }
    // Start is called before the first frame update
    private void Start()
    {
        StartCoroutine(StartSignalChecking());
    }
    internal IEnumerator StartSignalChecking()
    {
        while (true)
        {
            // Sends only while the socket is open, as the connection's own heartbeat loop does.
            if (SocketConnection.Instance.socketState == SocketState.Open || SocketConnection.Instance.socketState == SocketState.Running)
            {
                Send_HB_I++;
                Debug.Log("<color=red>" + Send_HB_I.ToString() + "</color>");
                SocketConnection.Instance.SendDataToSocket(SocketEventManager.Instance.HeartBeat(Send_HB_I));


                // Taken after the send call, so the local time spent sending is not counted in the
                // latency.
                this.pingTime = new DateTimeOffset(DateTime.Now).ToUnixTimeMilliseconds();
            }
            // Waits even when the socket is closed, so the loop keeps checking at the same pace
            // until it reopens.
            yield return new WaitForSeconds(SocketConnection.Instance.PING_INTERVAL);
            Debug.Log("<color=red>" + Send_HB_I.ToString() + "</color>");
        }
    }
    internal void OnReceiveHB(JSONObject data)
    {
        ReceiveDateTime = DateTime.Now;
        this.pongTime= new DateTimeOffset(DateTime.Now).ToUnixTimeMilliseconds();
        // The id is stringified and stripped of quotes, so both 7 and "7" parse. A non-numeric id
        // throws here.
        int Recived_HB_I = int.Parse(data.GetField("id").ToString().Trim('"'));
        Debug.Log("Received_HB_I>>>>>>" + Recived_HB_I + "Send_HB_I>>>>>>" + Send_HB_I);
        // Only a reply to the newest heartbeat counts. If heartbeat 6 goes out before reply 5
        // arrives, reply 5 is shown as weak.
        if (Send_HB_I.Equals(Recived_HB_I))
        {
            // Example: a ping at 1000 ms and a pong at 1120 ms give a latency of 120.
            Latency = pongTime - this.pingTime;
            var Timeduretion = travelTime.TotalMilliseconds;
            Debug.Log("Timeduretion :" + Latency);
            Shownetwork(Latency);
        }
        else
        {
            SetNetWork("weak");
        }

    }
    internal void SetNetWork(string signalType)
    {
        // The child objects are found by name on every call. The sprite is the NetworkPNGs entry
        // whose name equals the signal type, and it is null if none matches.
        SignalIndicator_Bg.transform.Find("Signal").GetComponent<Image>().sprite = GetPlayingSprite(signalType);
        SignalIndicator_Bg.transform.Find("signalTxt").GetComponent<Text>().text = signalType;
        // On an id mismatch this still shows the previous latency, because Latency is left
        // unchanged.
        SignalIndicator_Bg.transform.Find("Latancy").GetComponent<Text>().text = Latency.ToString();
    }
    public void Shownetwork(long Timeduration)
    {
        // Example with bounds 0, 100, 300, 600, 1000: a latency of 120 falls in [100, 300) and
        // shows medium.
        int SignalIndi = 0;
        //Strong
        if (Timeduration >= PONG_TIMEINTERVAL[0] && Timeduration < PONG_TIMEINTERVAL[1])
        {
            SignalIndi = 0;
            SetNetWork("strong");
        }
        // medium
        else if (Timeduration >= PONG_TIMEINTERVAL[1] && Timeduration < PONG_TIMEINTERVAL[2])
        {
            SignalIndi = 1;
            SetNetWork("medium");

        }
        // weak
        else if (Timeduration >= PONG_TIMEINTERVAL[2] && Timeduration < PONG_TIMEINTERVAL[3])
        {
            SignalIndi = 2;
            SetNetWork("weak");
        }
        else if (Timeduration >= PONG_TIMEINTERVAL[3] && Timeduration < PONG_TIMEINTERVAL[4])
        {
            SetNetWork("weak");
            SignalIndi = 3;
        }
        // no network
        else
        {
            // This branch covers latencies below the first bound or at or above the fifth. Only
            // this band changes the image, and the text labels keep their last values.
            SignalIndi = 4;
        }

        if (SignalIndi == 4)
        {
            ShowNoNetworkImage();
        }
    }
    public void ShowNoNetworkImage()
    {
        SignalImage.GetComponent<Image>().sprite = noNetworkImage;
    }
    internal Sprite GetPlayingSprite(string SpriteName)
    {
        Sprite respriteName = NetworkPNGs.Find((x) => x.name == SpriteName);
        return respriteName;
    }
}
}
