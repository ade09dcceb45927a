/*
 * Holds one shared copy of each socket event's payload, which the event classes read back through
 * Instance. The first instance to wake becomes Instance, and later ones are left unregistered.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
    public static EventManager Instance;

    [Header("Socket Events")]
    public GetSPData getSPData;
    public GetGTIData getGTIData;
    public GetJTData getJTData;
    public GetRTSData getRTSData;
    public GetUTSData getUTSData;
    public GetRCData getRCData;
    public GetWDData getWDData;
    public GetLTData getLTData;
    public GetKUKData getKUKData;
    public GetRJT_GTIData getRJT_GTIData;
    public GetRUData getRUData;
    public GetReMatchData getReMatchData;
    public GetMUTData getMUTData;
    public GetTCDData getTCDData;
    public GetCOTData getCOTData;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
}
