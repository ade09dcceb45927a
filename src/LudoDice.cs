/*
 * Drives the dice button and the turn-timer ring. A tap, or the auto-turn path, moves the match to
 * PlayerMovement at once and sends a roll request over the socket; if no reply cancels it within 2
 * seconds, a preloader appears. The server's reply enters through ReceiveRollDice, which plays a
 * short sprite spin, shows the rolled face and, for the local seat or an absent partner's seat,
 * starts token movement. ActiveTimer drains the ring over the turn and publishes the remaining
 * fraction that RollDice checks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LudoDice : MonoBehaviour {
    /// <summary>
    /// Set to the last instance that ran Awake; other code reaches the dice through it.
    /// </summary>
    public static LudoDice Inst;
    public LudoMatchController mc;
    public Image timer;
    public Image Home;
    public GameObject Preloader;
    Coroutine cancelTimer, diceAnim;
    public COLOR setcolor;
    public bool myTurn;
    int animaval;

    private void Awake() {
        Inst = this;
        // Requires an active scene object named MC that carries a LudoMatchController.
        mc = GameObject.Find("MC").transform.GetComponent<LudoMatchController>();
    }

    public void RollDice() {
        // Rejected unless the match awaits a roll, auto-turn is off, it is this client's turn and
        // more than 3% of the turn remains. The step is switched first, so repeated taps before
        // the reply fail this check.
        if (mc.gamePlaystep == GamePlay.RollDice && !mc.AutoTurn && myTurn && LudoGS.Inst.remainingTurnFraction > 0.03f) {
            mc.gamePlaystep = GamePlay.PlayerMovement;
            Invoke("DiceEventNOtReceive", 2);
            Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.Send_RC());
        }
    }

    /// <summary>
    /// Only the highlighted and pressed tints differ: slightly grey when enabled, white when not.
    /// Both modes use normal alpha 0 and disabled alpha 0.5.
    /// </summary>
    internal void SetDicePressedColor(bool enable) {
        if (enable)
            SubSetDicePressedColor(new Color(1f, 1f, 1f, 0f), new Color(0.9607f, 0.9607f, 0.9607f, 0f), new Color(0.7843f, 0.7843f, 0.7843f, 0f), new Color(0.7843f, 0.7843f, 0.7843f, 0.5f));
        else
            SubSetDicePressedColor(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 0.5f));
    }

    private void SubSetDicePressedColor(Color normalcolor, Color highlightedcolor, Color pressedcolor, Color disabledcolor) {
        ColorBlock colorBlock = new ColorBlock();
        colorBlock.normalColor = normalcolor;
        colorBlock.highlightedColor = highlightedcolor;
        colorBlock.pressedColor = pressedcolor;
        colorBlock.disabledColor = disabledcolor;
        GetComponent<Button>().colors = colorBlock;
    }

    void DiceEventNOtReceive() {
        Preloader.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Hides the preloader and cancels a pending show, so a reply within 2 seconds never reveals
    /// it.
    /// </summary>
    internal void StopDiceEvent() {
        Preloader.transform.localScale = Vector3.zero;
        CancelInvoke("DiceEventNOtReceive");
    }
    /// <summary>
    /// With move true, tokens are highlighted to leave home and no movement starts here. With move
    /// false, movement starts after the spin for the local seat or, when the partner has left, for
    /// the partner's seat.
    /// </summary>
    internal void ReceiveRollDice(bool move, int diceValue) {
        StopDiceEvent();
        if (move) {
            //This Highlight will move token at Home to  Starting position
            LudoMatchController.OnSetHighLight(HighLightAnim.None.ToString());
        }
        diceAnim = StartCoroutine(DiceAnimation((completed) => {
            if (completed) {
                SEtFinalDicecount(diceValue);
                if (mc.ActivePlayer == GS.Inst.userinfo.Player_Seat && !move) {
                    mc.gamePlaystep = GamePlay.PlayerMovement;
                    Debug.Log("Checking For MOvement ::>>>>>>> ");
                    mc.ActivePlayerMovement();
                }
                else if (GS.Inst.Partner_Left && mc.ActivePlayer == GS.Inst.PartnerIndex() && !move) {
                    mc.ActivePlayerMovement();
                }
            }
        }));
    }

    //When Application is In Back And If Dice Anim is not Completed Then Remove Animation and Directly Rolll Dice
    internal void WhenRollDiceBackGround(int diceValue) {
        // Unlike ReceiveRollDice, this path checks no move flag and only the local seat starts
        // movement.
        SEtFinalDicecount(diceValue);
        Debug.Log("Dice Rolling In BackGround" + GetComponent<Image>().sprite.name);
        if (mc.ActivePlayer == GS.Inst.userinfo.Player_Seat) {
            mc.gamePlaystep = GamePlay.PlayerMovement;
            mc.ActivePlayerMovement();
        }
    }

    /// <summary>
    /// Enlarges the dice, swaps frames every 0.015 s for 0.2 s, then restores rotation and scale
    /// and reports completion; the callback is only ever given true.
    /// </summary>
    IEnumerator DiceAnimation(System.Action<bool> callback) {
        SoundManager.Inst.PlaySound(LudoGS.Inst.DiceRoll);
        transform.localScale = new Vector3(1.7f, 1.7f, 1.5f);
        animaval = 0;
        InvokeRepeating("ChangeSprite", 0f, 0.015f);
        yield return new WaitForSeconds(0.2f);
        CancelInvoke("ChangeSprite");
        animaval = 0;
        transform.eulerAngles = Vector3.zero;
        transform.localScale = Vector3.one;
        callback(true);
        yield return null;
    }

    /// <summary>
    /// Cycles through dice_anim, wrapping to 0 after the last frame; the list must not be empty.
    /// </summary>
    void ChangeSprite() {
        GetComponent<Image>().sprite = LudoGS.Inst.dice_anim[animaval];
        animaval++;
        if (animaval > LudoGS.Inst.dice_anim.Count - 1) {
            animaval = 0;
        }
    }
    /// <summary>
    /// diceValue is 1-based, so a roll of 6 shows dice_image[5].
    /// </summary>
    internal void SEtFinalDicecount(int diceValue) {
        Debug.Log("<color=blue> Dice Number " + mc.dicenumber + "</color> ");
        GetComponent<Image>().sprite = LudoGS.Inst.dice_image[diceValue - 1];
    }

    public void OnClickAutoBtn() {
        mc.bc.SetAutoBtn();
    } // Don';T delete

    /// <summary>
    /// Starts the turn timer now and tries an automatic roll 1 second later.
    /// </summary>
    public void StarTimeSetColor(COLOR color) {
        Debug.Log("<color=magenta>--StarTimeSetColor---</color>");
        cancelTimer = StartCoroutine(ActiveTimer());
        Invoke("SetAutomaticDice", 1f);
    }

    /// <summary>
    /// Clamps a negative lastdicenumber to 0, then stores the colour and tints the timer ring to
    /// match; any other COLOR value leaves both unchanged.
    /// </summary>
    public void PlayerSetColor(COLOR color) {
        if (LudoGS.Inst.lastdicenumber < 0)
            LudoGS.Inst.lastdicenumber = 0;

        if (color == COLOR.red) {
            SubPlayerSetColor(COLOR.red, new Color32(235, 25, 45, 255));
        }
        else if (color == COLOR.blue) {
            SubPlayerSetColor(COLOR.blue, new Color32(62, 129, 201, 255));
        }
        else if (color == COLOR.green) {
            SubPlayerSetColor(COLOR.green, new Color32(120, 222, 68, 255));
        }
        else if (color == COLOR.yellow) {
            SubPlayerSetColor(COLOR.yellow, new Color32(255, 216, 50, 255));
        }
    }

    private void SubPlayerSetColor(COLOR color,Color32 color32) {
        setcolor = color;
        timer.color = color32;
    }
    /// <summary>
    /// Stops the ring coroutine, empties the ring, cancels the home highlight and restores Home to
    /// full opacity.
    /// </summary>
    internal void StopTimer() {
        if (cancelTimer != null)
            StopCoroutine(cancelTimer);
        timer.fillAmount = 0;
        CancelInvoke("HomeHighLightAnimation");
        Color temp = Home.color;
        temp.a = 1;
        Home.color = temp;
    }
    internal void StopDiceAnimation() {
        if (diceAnim != null) {
            StopCoroutine(diceAnim);
        }
        CancelInvoke("ChangeSprite");
        transform.eulerAngles = Vector3.zero;
    }
    void SetAutomaticDice() {
        // Takes the same request path as RollDice, but only when auto-turn is on, and without the
        // time-left check.
        if (mc.AutoTurn && mc.gamePlaystep == GamePlay.RollDice) {
            mc.gamePlaystep = GamePlay.PlayerMovement;
            Debug.Log("Roll LudoDice>>");
            Invoke("DiceEventNOtReceive", 2);
            Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.Send_RC());
        }
    }
    /// <summary>
    /// Counts t from mc.timerstart up to totalSecond. With timerstart 15 and totalSecond 30, the
    /// ring starts half full and turns red once t reaches 22.5, when a quarter of the turn remains.
    /// </summary>
    IEnumerator ActiveTimer() {
        timer.fillAmount = 1f;
        timer.color = new Color32(115, 255, 0, 191);
        // Zeroed first, so RollDice refuses until the loop's first frame writes a real fraction.
        LudoGS.Inst.remainingTurnFraction = 0;
        float t = mc.timerstart;
        bool check = false;
        while (t <= LudoGS.Inst.totalSecond) {
            t += Time.deltaTime;
            timer.fillAmount = 1 - (t / LudoGS.Inst.totalSecond);
            // The remaining fraction runs from 1 to 0; RollDice
            // compares it against 0.03.
            LudoGS.Inst.remainingTurnFraction = timer.fillAmount;
            if (timer.fillAmount <= 0.25f) {
                timer.color = new Color32(255, 25, 0, 191);
            }
            if (check == false && timer.fillAmount < 0.2f) {
                check = true;
            }
            yield return null;
        }
        timer.color = new Color32(115, 255, 0, 191);
    }
}
