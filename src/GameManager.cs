/*
 * Keeps the match's seat, player and token lists and runs the pre-game countdown, the device back
 * button and the capture check. Awake sets Inst and resets every seat before Start, and Start
 * shows the point-game timer and score objects only for "pointGame". StartCountDown schedules
 * DecreaseCounter once a second until it reaches cbDelay + 1, then unlocks the table and closes
 * the countdown UI. CanKill rebuilds KillDataAll on every call, and SubCanKill appends one entry
 * per opponent token found on the target square.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;
using System.Runtime.InteropServices;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static reference to the instance, assigned in Awake; a later Awake on another GameManager
    /// replaces it.
    /// </summary>
    public static GameManager Inst;
    public List<Players> player_list;
    public List<Players> ActivePlayerList;
    public List<GameObject> Allbuttons;
    public List<LudoPlayer> ALLKUKARIS;
    public string Player_ID;
    public Text counterText;
    public GameObject counterParent;
    /// <summary>
    /// Replaced at the start of each CanKill call; holds one object per capturable token with
    /// fields "osi" (player) and "okukari" (0-based token index).
    /// </summary>
    public JSONObject KillDataAll = new JSONObject();
    /// <summary>
    /// Starts true and is cleared by DecreaseCounter when the countdown ends; Update handles Escape
    /// only while it is still true.
    /// </summary>
    public bool Istablelock = true;
    public bool IsMenuClosed = true;

    [Header("Light Color")]
    public Color Red;
    public Color Blue, Green, Yellow;
    [Header("Dark Color")]
    public Color DRed;
    public Color DBlue, DGreen, DYellow;
    [Header("Player Image")]
    public Sprite RedBG;
    public Sprite BlueBG, GreenBG, YellowBG;
    [Header("Player Prefab")]
    public GameObject PlayerPref;
    [Header("KILL KUKARI INDEX WITH PLAYER SI")]
    public int KILL_Kukari_Index;
    public int KILL_Player_Index;

    [Header("Token Foot Print")]
    public Image FootPrint;

    public Text DateAndTimeText;
    public Text TableIdText;
    public GameObject chatGameObject;
    
    /// <summary>
    /// Seconds left on the countdown, lowered by one on each DecreaseCounter tick.
    /// </summary>
    public int TimetoWait;
    public bool IsGameWin;
    [Header("Score Game Ref")]
    public GameObject scorepanelplayer1;
    public GameObject scorepanelplayer2;
    public GameObject scorepanelplayer3;
    public GameObject scorepanelplayer4;
    public GameObject globelTImerObject;
    public GameObject globelScoreButtonObject;
    public GameObject Plus56PopupAnimation;
    private void Awake()
    {
        // Set before anything else so other code can reach the manager as soon as this Awake has
        // run.
        Inst = this;
        // Resets seats to 0..n-1 with empty IDs; SetPlayerSeatIndex later rotates them.
        Create_Player_List();
    }
    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // GameObject.Find returns null when no active object has this name, and this line then
        // throws.
        GameObject.Find("Rules_CashMode").transform.localScale = Vector3.one;
        if(CallbackTarget.Instance.signUpData.game_type_name=="pointGame")
        {
            globelTImerObject.SetActive(true);
            globelScoreButtonObject.SetActive(true);
        }
        else
        {
            globelTImerObject.SetActive(false);
            globelScoreButtonObject.SetActive(false);
        }
    }
    void Update()
    {
        // Escape acts only while the loading screen is not at full scale, the table is locked and
        // the menu is closed.
        if (Input.GetKeyDown(KeyCode.Escape) && LudoLoading.Inst.gameObject.transform.localScale != Vector3.one && Istablelock && IsMenuClosed)
        {
            OnclickDeviceBack(true);
        }
        // Refreshed every frame in local time, using the 12-hour "hh" hour format.
        DateAndTimeText.text = System.DateTime.UtcNow.ToLocalTime().ToString("dd-MM-yyyy  hh:mm:ss");
    }
    internal void StopDecreaseCounter()
    {
        Debug.Log("Stop Decreasing Timer");
        // CancelInvoke by method name stops the repeat scheduled in StartCountDown.
        CancelInvoke("DecreaseCounter");
    }
    internal void StartCountDown(int time)
    {
        if (CallbackTarget.Instance.signUpData.game_type_name == "pointGame")
        {
            SetScoreValueOnPath.Instance.Bg.SetActive(true);
            SetScoreValueOnPath.Instance.FTUE.SetActive(true);
        }

        counterParent.SetActive(true);
        Debug.Log("In Start CountDown");
        TimetoWait = time;
        // First tick after one second, then one every second; a second call without
        // StopDecreaseCounter schedules a second repeat.
        InvokeRepeating("DecreaseCounter", 1f, 1f);
    }
    void DecreaseCounter()
    {
        Debug.Log("TimetoWait" + TimetoWait);
        // Decremented before display, so a start of 10 first shows 9.
        TimetoWait--;
        counterText.text = "NEW GAME STARTS IN " + TimetoWait + " Seconds";
        // Example: time 10 and cbDelay 3 stop after six ticks, at 4. The test is equality, so a
        // starting time at or below cbDelay + 1 never matches and the count keeps going.
        if (TimetoWait == EventManager.Instance.getRTSData.data.cbDelay + 1)
        {
            Istablelock = false;

            counterParent.SetActive(false);
            SetScoreValueOnPath.Instance.Bg.SetActive(false);
            SetScoreValueOnPath.Instance.FTUE.SetActive(false);
            // Passing false closes any open popup or confirm dialog but never opens the confirm
            // dialog.
            OnclickDeviceBack(false);
            Socket_EventReceiver.Instance.BtnShowOff(false);
            StopDecreaseCounter();
        }
    }
    internal void StartBootCollection()
    {
        for (int i = 0; i < ActivePlayerList.Count; i++)
        {
            // Each player's animation runs as a separate coroutine on this manager, so they all
            // play at the same time.
            StartCoroutine(ActivePlayerList[i].startBootCollectionAnimation());
        }
    }
    /// <summary>
    /// Each child of "All popup" whose first child is at scale one counts as open and is closed. If
    /// the confirm dialog is showing it is hidden; if nothing was open and IsOpen is true, it is
    /// shown instead. So each back press peels one layer.
    /// </summary>
    public void OnclickDeviceBack(bool IsOpen)
    {
        int Counter = 0;
        GameObject AllPopup = GameObject.Find("All popup");
        GameObject Confirm = GameObject.Find("ConfirmPopup");
        for (int i = 0; i < AllPopup.transform.childCount; i++)
        {
            if (AllPopup.transform.GetChild(i).GetChild(0).localScale == Vector3.one)
            {
                for (int j = 0; j < Allbuttons.Count; j++)
                {
                    // Buttons are re-enabled only for a real back press, and once for every open
                    // popup.
                    if (IsOpen)
                        Allbuttons[j].GetComponent<Button>().interactable = true;
                }
                AllPopup.transform.GetChild(i).GetChild(0).localScale = Vector3.zero;
                AllPopup.transform.GetChild(i).GetComponent<Animator>().Play("Close");
            }
            else
            {
                Counter++;
            }
        }
        // Checked after the popup loop, so one press can close popups and hide the confirm dialog
        // too.
        if (Confirm.GetComponent<Image>().enabled)
        {
            Confirm.GetComponent<Image>().enabled = false;
            iTween.ScaleTo(Confirm.transform.GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.1f, "easetype", iTween.EaseType.easeInBack));
        }
        else if ((Counter == AllPopup.transform.childCount) && IsOpen)
        {
            Confirm.GetComponent<Image>().enabled = true;
            iTween.ScaleTo(Confirm.transform.GetChild(0).gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "delay", 0.2f, "time", 0.3f, "easetype", iTween.EaseType.spring));
        }
    }
    internal void SetPlayerSeatIndex(int id)
    {
        for (int i = 0; i < player_list.Count; i++)
        {
            // Rotates seats so that slot 0 gets seat id: with 4 players and id 2, seats become 2,
            // 3, 0, 1. The wrap subtracts only once, so id should lie in 0..Count-1.
            int Index = (id + i);
            if (Index >= player_list.Count)
            {
                Index -= player_list.Count;
            }
            player_list[i].SeatIndex = Index;
            player_list[i].ChangeColor();
        }
    }
    /// <summary>
    /// Returns the last player with this seat, or a new Players that is not in player_list when
    /// none matches.
    /// </summary>
    internal Players GetPlayerSetIndex(int id)
    {
        Players mPlayer = new Players();
        for (int i = 0; i < player_list.Count; i++)
        {
            if (id == player_list[i].SeatIndex)
            {
                mPlayer = player_list[i];
            }
        }
        return mPlayer;
    }
    /// <summary>
    /// Returns the last match by ID, or a new Players when none matches. After Create_Player_List
    /// an empty id matches every seat.
    /// </summary>
    internal Players GetPlayer(string id)
    {
        Players mPlayer = new Players();
        for (int i = 0; i < player_list.Count; i++)
        {
            if (id == player_list[i].PlayerID)
            {
                mPlayer = player_list[i];
            }
        }
        return mPlayer;
    }
    public void Create_Player_List()
    {
        for (int i = 0; i < player_list.Count; i++)
        {
            player_list[i].SeatIndex = i;
            player_list[i].PlayerID = "";
        }
    }
    /// <summary>
    /// Returns true if moving THISKUKARI by dicenumber lands on a square held by another player's
    /// token, recording each such token in KillDataAll. It compares the waypoint objects
    /// themselves, so a hit means both paths reference the same square object. Online uses a
    /// 52-step path; the other mode uses a shorter path below step 24 with special wrap cases.
    /// </summary>
    public bool CanKill(LudoPlayer THISKUKARI)
    {
        KillDataAll = new JSONObject();
        int COUNTER = 0;
        bool TRUTH = false;
        for (int i = 0; i < ALLKUKARIS.Count; i++)
        {
            if (GS.Inst.gameMode == Mode.Online)
            {
                if (THISKUKARI.playerHome.player != ALLKUKARIS[i].playerHome.player && ALLKUKARIS[i].gameObject.name != THISKUKARI.gameObject.name)
                {
                    // Opponent at step 2..51 and mover at 1..51. Target index is step + dice - 1:
                    // step 5 with dice 3 checks way_Point[7].
                    if (ALLKUKARIS[i].MovementStep > 1 && THISKUKARI.MovementStep > 0 && ALLKUKARIS[i].MovementStep < 52 && THISKUKARI.MovementStep < 52)
                    {
                        if (ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1].GetComponent<LudoBoxProperty>().box_type != BoxType.Star)
                        {
                            if (ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1] == THISKUKARI.playerHome.way_Point[THISKUKARI.MovementStep + LudoMatchController.Inst.dicenumber - 1])
                            {
                                SubCanKill(i);
                                COUNTER++;
                                TRUTH = true;
                            }
                        }
                    }
                }
            }
            else
            {
                // Changes the token's own MovementStep: 15 becomes -1 while no token has been
                // killed and goes back once one has. It runs for every token in the loop.
                if (THISKUKARI.MovementStep == 15 && !LudoMatchController.Inst.IsTokenKilled)
                {
                    THISKUKARI.MovementStep = -1;
                }
                else if (THISKUKARI.MovementStep == -1 && LudoMatchController.Inst.IsTokenKilled)
                {
                    THISKUKARI.MovementStep = 15;
                }
                if (THISKUKARI.playerHome.player != ALLKUKARIS[i].playerHome.player && ALLKUKARIS[i].gameObject.name != THISKUKARI.gameObject.name)
                {
                    if (ALLKUKARIS[i].MovementStep >= 1 && THISKUKARI.MovementStep >= -1 && ALLKUKARIS[i].MovementStep < 24 && THISKUKARI.MovementStep < 24)
                    {
                        if (ALLKUKARIS[i].MovementStep >= 1 && THISKUKARI.MovementStep >= 1)
                        {
                            // Wrap case for steps 10..14 before any kill: the target index is step
                            // + dice - 16, so step 12 with dice 6 gives END1 2 and checks
                            // way_Point[1].
                            if (THISKUKARI.MovementStep <= 14 && !LudoMatchController.Inst.IsTokenKilled && (THISKUKARI.MovementStep >= 10) && (THISKUKARI.MovementStep + LudoMatchController.Inst.dicenumber >= 16))
                            {
                                if (ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1].GetComponent<LudoBoxProperty>().box_type != BoxType.Star && ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1].GetComponent<LudoBoxProperty>().box_type != BoxType.HomeAdventure)
                                {
                                    int END1 = (THISKUKARI.MovementStep + LudoMatchController.Inst.dicenumber) - 16;
                                    // END1 below 1 would index before the path start, so it is
                                    // skipped.
                                    if (END1 >= 1 && ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1] == THISKUKARI.playerHome.way_Point[END1-1])
                                    {
                                        SubCanKill(i);
                                        COUNTER++;
                                        TRUTH = true;
                                    }
                                }
                            }
                            else if (ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1].GetComponent<LudoBoxProperty>().box_type != BoxType.Star && ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1].GetComponent<LudoBoxProperty>().box_type != BoxType.HomeAdventure)
                            {
                                if (ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1] == THISKUKARI.playerHome.way_Point[THISKUKARI.MovementStep + LudoMatchController.Inst.dicenumber - 1])
                                {
                                    SubCanKill(i);
                                    COUNTER++;
                                    TRUTH = true;
                                }                                
                            }
                        }
                        else if (ALLKUKARIS[i].MovementStep >= 1 && THISKUKARI.MovementStep >= -1 && THISKUKARI.MovementStep < 1 && ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1].GetComponent<LudoBoxProperty>().box_type != BoxType.Star)
                        {
                            // From -1 the target index is dice - 2: dice 3 gives END2 2 and
                            // way_Point[1], while dice 1 gives 0 and is skipped.
                            if (THISKUKARI.MovementStep == -1)
                            {
                                if (ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1].GetComponent<LudoBoxProperty>().box_type != BoxType.HomeAdventure)
                                {
                                    int END2 = (THISKUKARI.MovementStep + LudoMatchController.Inst.dicenumber);
                                    if (END2 >= 1 && ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1] == THISKUKARI.playerHome.way_Point[END2 - 1])
                                    {
                                        SubCanKill(i);
                                        COUNTER++;
                                        TRUTH = true;
                                    }
                                }
                            }
                            else if (THISKUKARI.MovementStep > -1 && THISKUKARI.roundCompleted)
                            {
                                if (ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1] == THISKUKARI.playerHome.way_Point[THISKUKARI.MovementStep + LudoMatchController.Inst.dicenumber - 1] && ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1].GetComponent<LudoBoxProperty>().box_type != BoxType.HomeAdventure)
                                {
                                    SubCanKill(i);
                                    COUNTER++;
                                    TRUTH = true;
                                }
                            }
                            else if (THISKUKARI.MovementStep > -1)
                            {
                                if (ALLKUKARIS[i].playerHome.way_Point[ALLKUKARIS[i].MovementStep - 1] == THISKUKARI.playerHome.way_Point[THISKUKARI.MovementStep])
                                {
                                    SubCanKill(i);
                                    COUNTER++;
                                    TRUTH = true;
                                }
                            }
                        }
                    }
                    else if (ALLKUKARIS[i].MovementStep == -1 && THISKUKARI.MovementStep >= 1)
                    {
                        if (ALLKUKARIS[i].playerHome.way_Point[14] == THISKUKARI.playerHome.way_Point[THISKUKARI.MovementStep + LudoMatchController.Inst.dicenumber - 1])
                        {
                            SubCanKill(i);
                            COUNTER++;
                            TRUTH = true;
                        }
                    }
                }
            }
        }
        return TRUTH;
    }
    /// <summary>
    /// playerno is 1-based, so it is stored 0-based as okukari.
    /// </summary>
    void SubCanKill(int i)
    {
        JSONObject KILL_Data = new JSONObject();
        KILL_Player_Index = ALLKUKARIS[i].playerHome.player;
        KILL_Kukari_Index = ALLKUKARIS[i].playerno - 1;

        KILL_Data.AddField("osi", KILL_Player_Index);
        KILL_Data.AddField("okukari", KILL_Kukari_Index);

        KillDataAll.Add(KILL_Data);
    }
    public void OnExitCalling()
    {
        // Exit is handled by CallbackTarget.
        CallbackTarget.Instance.OnClickExit();
    }
}
