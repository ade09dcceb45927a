/*
 * Builds the end-of-game result screen from the server's winner data and handles the play-again
 * and exit buttons. Start looks up the name texts, coin texts and slot objects by name, so it must
 * run before SetWinnerData. SetWinnerData fills winner slots by status and loser slots by taking
 * the first empty name, fires confetti and sound, and finally scales the screen to one. The screen
 * is shown and hidden only through its scale. The slot name texts double as free-slot markers
 * shared by SetWinnerData and ResetWinningData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinnerScreen : MonoBehaviour
{
    #region Variables
    public static WinnerScreen Inst;

    public ParticleSystem WinnerParticle;
    public ParticleSystem confettiBlast;
    public ParticleSystem confettiRain;

    public GameObject[] ChipsOrCash;
    public GameObject[] PTSTexts;

    Transform PLAY_AGAIN, EXIT_Btn;

    GameObject Player2Loser, Player2Winner, Player3, Player4;
    Text Player1Coin, Player2Coin, player2Coinloser, player3Coinloser, player4Coinloser;
    Text Player1Name, Player2NameWinner, Player4Name;
    public GameObject Player1SeatIndex, Player2SeatIndexLoser, Player2SeatIndexWinner, Player3SeatIndex, Player4SeatIndex, Player3SeatIndexWinner, Player4SeatIndexWinner;
    public Text Player3Name, Player2NameLoser;
    public GameObject ShowWinningMessage;
    public List<GameObject> wonUsers;
    public GameObject rainPrefab;

    [Header("Winner Data")]
    public GameObject Player3Winner;
    public GameObject Player4Winner;

    public Text winPlayer3Amount;
    public Text winPlayer4Amount;
     public Text Player3NameWinner;
    public Text Player4NameWinner;
    #endregion Variables

    #region Methods
    private void Awake()
    {
        Inst = this;
        // Scale zero hides the screen while keeping it active; SetWinnerData sets it to one and
        // CloseWinnerScreen sets it back to zero.
        transform.localScale = Vector3.zero;
    }

    private void Start()
    {
        // GameObject.Find returns only active objects, so every named object must exist and be
        // active here; Player3Name and Player2NameLoser are public but are overwritten by these
        // lookups.
        Player1Name = GameObject.Find("player1Name").GetComponent<Text>();
        Player2NameLoser = GameObject.Find("Player2NameLoser").GetComponent<Text>();
        Player2NameWinner = GameObject.Find("Player2NameWinner").GetComponent<Text>();
        Player3Name = GameObject.Find("player3Name").GetComponent<Text>();
        Player4Name = GameObject.Find("player4Name").GetComponent<Text>();
        // Empty name texts mark free loser slots for the three- and four-player placement in
        // SetWinnerData.
        Player3Name.text = ""; Player4Name.text = "";
        Player2NameLoser.text = ""; Player2NameWinner.text = "";
        Player1Coin = GameObject.Find("player1Coin").GetComponent<Text>();
        Player2Coin = GameObject.Find("player2Coin").GetComponent<Text>();
        player2Coinloser = GameObject.Find("player2Coinloser").GetComponent<Text>();
        player3Coinloser = GameObject.Find("player3Coinloser").GetComponent<Text>();
        player4Coinloser = GameObject.Find("player4Coinloser").GetComponent<Text>();
        WinnerParticle.Stop();
        Player2Loser = GameObject.Find("Loser2").gameObject;
        Player3 = GameObject.Find("Loser3").gameObject;
        Player4 = GameObject.Find("Loser4").gameObject;
        Player2Winner = GameObject.Find("Winner2").gameObject;
        PLAY_AGAIN = GameObject.Find("PLAY_AGAIN").transform;
        EXIT_Btn = GameObject.Find("EXIT_Btn").transform;
    }
    void playerScoreUpdate(GetWDData getWDData)
    {
        // Each player's board score is set from the server value unless that value is "LEFT";
        // players are matched by _id, and int.Parse throws on any other non-numeric score.
        for (int i = 0; i < getWDData.data.playerInfo.Count; i++) // The New Logic For Update Score
        {
            Players p = GameManager.Inst.GetPlayer(getWDData.data.playerInfo[i]._id);
            if (getWDData.data.playerInfo[i].score != "LEFT")
                p.SetScore(int.Parse(getWDData.data.playerInfo[i].score));
        }
        // Swaps every chips-or-cash display for its points text; PTSTexts must be at least as long
        // as ChipsOrCash.
        for (int i = 0; i < ChipsOrCash.Length; i++)
        {
            ChipsOrCash[i].SetActive(false);
            PTSTexts[i].SetActive(true);
        }
    }
    public void SetWinnerData(JSONObject data)
    {
        // The typed winner data is read from EventManager, while the raw JSON argument is used
        // only for the player count and logging; both must list the same players in the same
        // order.
        GetWDData getWDData = EventManager.Instance.getWDData;

        // Point games first push the final scores to the board players.
        if(CallbackTarget.Instance.signUpData.game_type_name == "pointGame")
        {
            playerScoreUpdate(getWDData);
        }

        GameManager.Inst.counterText.text = "NEW GAME STARTS IN " + 8.ToString() + " Seconds";


        SetScoreValueOnPath.Instance.Bg.SetActive(false);
        SetScoreValueOnPath.Instance.FTUE.SetActive(false);

        // Any open popup is closed before the results appear.
        closeAllpopup();

        WinnerParticle.Play();
        if (CallbackTarget.Instance.signUpData.game_type_name == "pointGame")
        {
            ShowWinningMessage.GetComponent<RematchMessage>().SetMessageData("0", getWDData.data.gameEndReason);
            ShowWinningMessage.SetActive(true);
        }

        // Without a rematch, hiding the play-again button is scheduled and the client leaves the
        // room at once.
        if (!getWDData.data.rematch)
        {
            disablePlayagainbuttonCall();
            Socket_EventReceiver.Instance.SendEventLTAndLeaveRoom();
        }

        // Private tables hide play-again immediately and center the exit button horizontally,
        // keeping its height.
        if (GS.Inst.gameTableType == GS.GameTableType.Private)
        {
            PLAY_AGAIN.localScale = Vector3.zero;
            EXIT_Btn.localPosition = new Vector3(0, EXIT_Btn.localPosition.y,0);
        }

        JSONObject playerInfo = data.GetField("data").GetField("playerInfo");
        Debug.Log("WInner dataa all players " + playerInfo);

        // Every result starts from the default layout: slot 2 shows its loser panel, the winner
        // panels for slots 2 to 4 are hidden, and the free-slot names are cleared.
        Player2Loser.transform.localScale = Vector3.one;
        Player2Winner.transform.localScale = Vector3.zero;
        Player3Winner.transform.localScale = Vector3.zero;
        Player4Winner.transform.localScale = Vector3.zero;
        ResetWinningData();

        for (int i = 0; i < playerInfo.Count; i++)
        {
            int seatIndex = getWDData.data.playerInfo[i].seatIndex;
            // w == 1 marks a winner; if that winner sits in the local player's seat, the confetti
            // and cheer play.
            if (getWDData.data.playerInfo[i].w == 1)
            {
                if (seatIndex == GS.Inst.userinfo.Player_Seat)
                    BlastParticle();

                // firstwinner fills slot 1 in every game type. The second to fourth winner
                // statuses are handled only in point games, where each hides that slot's loser
                // panel, shows its winner panel and fires confetti. A winner with any other status
                // shows nothing.
                if (getWDData.data.playerInfo[i].status == "firstwinner")
                {
                    Debug.Log("PI 0 => " + playerInfo[i]);
                    UpdateSetWinnerData(Player1Coin, Player1Name, getWDData.data.playerInfo[i].chips, getWDData.data.playerInfo[i].score, "Profile1", getWDData.data.playerInfo[i].profilePic, getWDData.data.playerInfo[i].userName, Player1SeatIndex, getWDData.data.playerInfo[i].seatIndex.ToString());
                }
                else if (CallbackTarget.Instance.signUpData.game_type_name == "pointGame" && getWDData.data.playerInfo[i].status == "secondwinner")
                {
                    Debug.Log("PI 1 => " + playerInfo[i]);
                    BlastParticle();

                    Player2Loser.transform.localScale = Vector3.zero;
                    Player2Winner.transform.localScale = Vector3.one;
                    UpdateSetWinnerData(Player2Coin, Player2NameWinner, getWDData.data.playerInfo[i].chips, getWDData.data.playerInfo[i].score, "Player2ProfileWinner", getWDData.data.playerInfo[i].profilePic, getWDData.data.playerInfo[i].userName, Player2SeatIndexWinner, getWDData.data.playerInfo[i].seatIndex.ToString());
                }
                else if (CallbackTarget.Instance.signUpData.game_type_name == "pointGame" && getWDData.data.playerInfo[i].status == "thirdwinner")
                {
                    Debug.Log("PI 2 => " + playerInfo[i]);
                    BlastParticle();

                    Player3.transform.localScale = Vector3.zero;
                    Player3Winner.transform.localScale = Vector3.one;
                    UpdateSetWinnerData(winPlayer3Amount, Player3NameWinner, getWDData.data.playerInfo[i].chips, getWDData.data.playerInfo[i].score, "Player3ProfileWinner", getWDData.data.playerInfo[i].profilePic, getWDData.data.playerInfo[i].userName, Player3SeatIndexWinner, getWDData.data.playerInfo[i].seatIndex.ToString());
                }
                else if (CallbackTarget.Instance.signUpData.game_type_name == "pointGame" && getWDData.data.playerInfo[i].status == "fourthwinner")
                {
                    Debug.Log("PI 3 => " + playerInfo[i]);

                    BlastParticle();
                    Player4.transform.localScale = Vector3.zero;
                    Player4Winner.transform.localScale = Vector3.one;
                    UpdateSetWinnerData(winPlayer4Amount, Player4NameWinner, getWDData.data.playerInfo[i].chips, getWDData.data.playerInfo[i].score, "Player4ProfileWinner", getWDData.data.playerInfo[i].profilePic, getWDData.data.playerInfo[i].userName, Player4SeatIndexWinner, getWDData.data.playerInfo[i].seatIndex.ToString());
                }
            }
            else
            {
                // Losers go into slots by table size: with 2 players the single loser takes slot
                // 2, and slots 3 and 4 are hidden.
                if (playerInfo.Count == 2)
                {
                    SubSetWinnerData("Player2ProfileLoser", getWDData.data.playerInfo[i].profilePic);
                    Debug.Log("For two players ");
                    SetUname(Player2NameLoser, getWDData.data.playerInfo[i].userName, Player2SeatIndexLoser, getWDData.data.playerInfo[i].seatIndex.ToString());
                    UpdateScoreText(player2Coinloser, getWDData.data.playerInfo[i].chips, getWDData.data.playerInfo[i].score);
                    Player3.transform.localScale = Vector3.zero;
                    Player4.transform.localScale = Vector3.zero;
                }
                // With 3 players slot 3 is shown and slot 4 hidden; the first loser takes slot 2
                // and any later loser takes slot 3.
                if (playerInfo.Count == 3)
                {
                    Debug.Log("For three players ");
                    Player3.transform.localScale = Vector3.one;
                    Player4.transform.localScale = Vector3.zero;

                    // Only the names cleared in Start and ResetWinningData mark slots as free;
                    // SetWinnerData clears them before filling the slots.
                    if (Player2NameLoser.text == "")
                    {
                        SetUname(Player2NameLoser, getWDData.data.playerInfo[i].userName, Player2SeatIndexLoser, getWDData.data.playerInfo[i].seatIndex.ToString());
                        UpdateScoreText(player2Coinloser, getWDData.data.playerInfo[i].chips, getWDData.data.playerInfo[i].score);
                        SubSetWinnerData("Player2ProfileLoser", getWDData.data.playerInfo[i].profilePic);
                    }
                    else
                    {
                        SetUname(Player3Name, getWDData.data.playerInfo[i].userName, Player3SeatIndex, getWDData.data.playerInfo[i].seatIndex.ToString());
                        UpdateScoreText(player3Coinloser, getWDData.data.playerInfo[i].chips, getWDData.data.playerInfo[i].score);
                        SubSetWinnerData("Profile3", getWDData.data.playerInfo[i].profilePic);
                    }
                }
                // With 4 players losers take the first free slot in order; for example, losers A,
                // B and C arriving in that order land in slots 2, 3 and 4.
                if (playerInfo.Count == 4)
                {
                    Debug.Log("For four players ");
                    Player3.transform.localScale = Vector3.one;
                    Player4.transform.localScale = Vector3.one;
                    if (Player2NameLoser.text == "")
                    {
                        SetUname(Player2NameLoser, getWDData.data.playerInfo[i].userName, Player2SeatIndexLoser, getWDData.data.playerInfo[i].seatIndex.ToString());
                        UpdateScoreText(player2Coinloser, getWDData.data.playerInfo[i].chips, getWDData.data.playerInfo[i].score);
                        SubSetWinnerData("Player2ProfileLoser", getWDData.data.playerInfo[i].profilePic);
                    }
                    else if (Player3Name.text == "")
                    {
                        SetUname(Player3Name, getWDData.data.playerInfo[i].userName, Player3SeatIndex, getWDData.data.playerInfo[i].seatIndex.ToString());
                        UpdateScoreText(player3Coinloser, getWDData.data.playerInfo[i].chips, getWDData.data.playerInfo[i].score);
                        SubSetWinnerData("Profile3", getWDData.data.playerInfo[i].profilePic);
                    }
                    else
                    {
                        SetUname(Player4Name, getWDData.data.playerInfo[i].userName, Player4SeatIndex, getWDData.data.playerInfo[i].seatIndex.ToString());
                        UpdateScoreText(player4Coinloser, getWDData.data.playerInfo[i].chips, getWDData.data.playerInfo[i].score);
                        SubSetWinnerData("Profile4", getWDData.data.playerInfo[i].profilePic);
                    }
                }
            }
        }
        // The screen becomes visible only after all slots are filled.
        transform.localScale = Vector3.one;
    }

    private void ResetWinningData()
    {
        // Only these two names are cleared, because they are the ones the loser placement tests
        // for emptiness.
        Player3Name.text = "";
        Player2NameLoser.text = "";
    }

    void BlastParticle()
    {
        Debug.Log("BlastParticle");
        // The cheer plays only when SOUND is on, since it goes through SoundManager.PlaySound.
        SoundManager.Inst.PlaySound(LudoGS.Inst.WinnerCheer);
        // Fresh copies of both effects are spawned and destroyed after 2 and 5 seconds. rainPrefab
        // is overwritten with the latest rain copy, which is the one onClickExitButton destroys
        // early.
        GameObject confetti = Instantiate(confettiBlast.gameObject);
        rainPrefab = Instantiate(confettiRain.gameObject);
        Destroy(confetti,2f);
        Destroy(rainPrefab, 5f);
    }
    private void UpdateSetWinnerData(Text playerCoinText, Text playerName, float chips, string score, string playerProfile, string profilePic, string userName, GameObject playerSeatIndex, string seatIndex)
    {
        // Non-point games show chips with a plus sign unless zero: 50 gives "+ 50" and 0 gives "
        // 0". Point games show ": " followed by the score instead.
        playerCoinText.text = CallbackTarget.Instance.signUpData.game_type_name != "pointGame" ? chips != 0 ? "+ " + chips : " " + chips : ": " + score;
        SubSetWinnerData(playerProfile, profilePic);
        SetUname(playerName, userName,playerSeatIndex,seatIndex);
    }

    private void UpdateScoreText(Text scoretext, float chips, string score)
    {
        // Losers get a minus sign: 20 gives "- 20" and 0 gives " 0". In point games the second
        // line replaces that with ": " followed by the score.
        scoretext.text = chips == 0 ? " " + chips : "- " + chips;
        scoretext.text = CallbackTarget.Instance.signUpData.game_type_name == "pointGame"? ": " + score : scoretext.text;
    }

    private void SubSetWinnerData(string playerName, string profileLink)
    {
        // The profile object is found by name twice, so it must be active and carry an IMGLoader;
        // the image link is set and the preloader hidden.
        GameObject.Find(playerName).GetComponent<IMGLoader>().SetprofileImg(profileLink);
        GameObject.Find(playerName).GetComponent<IMGLoader>().ShowPreLoader(false);
    }

    public void closeAllpopup()
    {
        // The confirm popup is hidden outright. Each child of "All popup" counts as open when its
        // first child has scale one, and only those are shrunk and sent to their Animator's Close
        // state, so every open child needs an Animator.
        GameObject.Find("ConfirmPopup").transform.localScale = Vector3.zero;
        GameObject Popup = GameObject.Find("All popup");
        for (int i = 0; i < Popup.transform.childCount; i++)
        {
            if (Popup.transform.GetChild(i).GetChild(0).localScale == Vector3.one)
            {
                Popup.transform.GetChild(i).GetChild(0).localScale = Vector3.zero;
                Popup.transform.GetChild(i).GetComponent<Animator>().Play("Close");
            }
        }
    }

    public void PlayAgain()
    {
        Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.Send_PlayAgain());
        // Disabling the button stops repeat requests until CloseWinnerScreen enables it again.
        PLAY_AGAIN.GetComponent<Button>().interactable = false;
    }

    public void CloseWinnerScreen()
    {
        PLAY_AGAIN.GetComponent<Button>().interactable = true;
        transform.localScale = Vector3.zero;
        WinnerParticle.Stop();
    }

    public void SetUname(Text text, string Name, GameObject users,string seatIndex)
    {
        // Besides the name, the seat index is written to the slot's RematchMessage, and the slot
        // object is added to wonUsers, losers included; this class only ever adds to that list.
        text.text = "";
        text.text = Name;
        users.GetComponent<RematchMessage>().userSeatIndex.text = "";
        users.GetComponent<RematchMessage>().userSeatIndex.text = seatIndex;
        wonUsers.Add(users);
    }

    public void disablePlayagainbuttonCall()
    {
        StartCoroutine(disablePlayagainbutton());
    }
    IEnumerator disablePlayagainbutton()
    {
        // After GS.Inst.HPB_NRT seconds play-again is hidden and exit is centered, the same layout
        // private tables get at once.
        yield return new WaitForSeconds(GS.Inst.HPB_NRT);
        PLAY_AGAIN.localScale = Vector3.zero;
        EXIT_Btn.localPosition = new Vector3(0, EXIT_Btn.localPosition.y, 0);
    }

    public void onClickExitButton(Transform popup)
    {
        // Leaving mirrors UIManager.RedirectTodashboard: the latest rain copy is destroyed, the
        // room is left and the loading screen opens. The exit then runs half a second later on
        // WebGL, or immediately on other platforms.
        Destroy(rainPrefab);
        Socket_EventReceiver.Instance.SendEventLTAndLeaveRoom();
        LudoLoading.Inst.OpenLoadingScreen();
        popup.transform.localScale = Vector3.zero;
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Socket_Connection.Instance.loadingImg.SetActive(true);
            CallbackTarget.Instance.Invoke("OnClickExit", 0.5f);
        }
        else
        {
            CallbackTarget.Instance.OnClickExit();
        }
    }
    #endregion Methods
}
