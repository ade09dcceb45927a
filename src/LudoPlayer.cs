/*
 * Drives one board token: it takes the player's tap, sends the move to the server, and animates
 * the token box by box along its home's way_Point path, or back toward its home point through
 * StarGoAnim. MovementStep is the shared position counter. A value k means the token rests on
 * way_Point[k-1], and 0 means the home point (or HomeAdventure once roundCompleted is set). The
 * value -1 exists only during a move and sends the next hop to HomeAdventure. Each landing is
 * reported to its box through CheckKILLORNot. Coroutine handles are kept so the stopAllCroutine
 * event can halt an animation midway.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class LudoPlayer : MonoBehaviour
{


    public LudoHomeController playerHome;
    public LudoMatchController mc;
    public Image Player_image;
    public Image Ring;
    /// <summary>
    /// playerno is 1-based and picks this token's slot in playerHome.home_point; MovementStep
    /// counts boxes from the start of way_Point.
    /// </summary>
    public int playerno, MovementStep;
    /// <summary>
    /// movement_able gates both the tap and the highlight ring; roundCompleted is set while the
    /// token heads for HomeAdventure and cleared again on the next ordinary box.
    /// </summary>
    public bool movement_able, roundCompleted;
    /// <summary>
    /// Number of boxes the running move covers, fixed by StartMoveAnim before the coroutine starts.
    /// </summary>
    int movestepNo;

    [SerializeField]
    internal Animator ScaleAnimator;

    /// <summary>
    /// Handles for the running movement and return coroutines, kept so StOPCOroutine can stop them;
    /// each stays null until its animation first starts.
    /// </summary>
    Coroutine move_animation, home_animation;


    private void Awake()
    {
        GetMCValue();

    }

    private void OnEnable()
    {
        // The events are static and outlive this object, so the handlers are removed again in
        // OnDisable to keep a disabled or destroyed token from being called.
        LudoMatchController.SetPlayerRing += SetPlayerRingAnimation;
        LudoMatchController.stopAllCroutine += StOPCOroutine;
    }

    private void OnDisable()
    {
        LudoMatchController.SetPlayerRing -= SetPlayerRingAnimation;
        LudoMatchController.stopAllCroutine -= StOPCOroutine;
    }

    private void Update()
    {

        if (Ring.gameObject.activeSelf)
        {
            // Spins the highlight ring 5 degrees each frame, so its speed follows the frame rate.
            Ring.transform.Rotate(0, 0, -5);
        }
    }



    void GetMCValue()
    {
        // GameObject.Find needs an active object named MC in the scene at Awake; if none exists,
        // the .transform access throws.
        mc = GameObject.Find("MC").transform.GetComponent<LudoMatchController>();
    }

    void StOPCOroutine()
    {
        if (move_animation != null)
        {
            StopCoroutine(move_animation);
        }

        if (home_animation != null)
        {
            StopCoroutine(home_animation);
        }
    }

    void SetPlayerRingAnimation(bool val)
    {
        if (val)
        {
            // Only movable tokens get the ring, the SetLayer call on their current box and the 1.1
            // enlargement; switching the ring off leaves the scale as it was.
            if (movement_able)
            {

                Ring.gameObject.SetActive(true);
                if (MovementStep >= 1)
                {
                   // The index is MovementStep - 1 because step k sits on way_Point[k-1]; a token
                   // at home has no box to raise.
                   playerHome.way_Point[MovementStep - 1].GetComponent<LudoBoxProperty>().SetLayer(this as LudoPlayer);
                }
                transform.localScale = new Vector3(1.1f, 1.1f, 1);
            }

        }
        else
        {
          
            Ring.gameObject.SetActive(false);
        }
    }

    public void ClickOnPlayer(string on)
    {
            Debug.Log("ClickOnPlayer");
            
        // All five conditions must hold: more than 15% of the turn left, a Move-type home, a
        // movable token, the PlayerMovement stage and no third six.
        if (LudoGS.Inst.remainingTurnFraction > 0.15f && playerHome.movemnt_type == MovementType.Move && movement_able && mc.gamePlaystep == GamePlay.PlayerMovement  && !GS.Inst.IsThirdSix)
        {
            // Moving to PassTurn before sending means a second tap fails the gate above and cannot
            // send the move twice.
            mc.gamePlaystep = GamePlay.PassTurn;

            // CanKill picks the message; the kill variant also carries
            // GameManager.Inst.KillDataAll.
            if (!GameManager.Inst.CanKill(this as LudoPlayer))
            {
                Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.SEND_MUK(playerno, false));
            }
            else
            {
                Socket_Connection.Instance.SendDataToServerEnd(Socket_EventManager.Instance.SEND_MUK_WITH_KILL(playerno, true, GameManager.Inst.KillDataAll));
            }
           
                LudoMatchController.Inst.StartMoveInvoke();

        }

    }

    public void StartMoveAnim()
    {

        // A token still at home (step 0, no completed round) moves exactly one box whatever the
        // dice shows; any other token moves mc.LastDiceNumber boxes.
        if (MovementStep == 0 && !roundCompleted)
        {
            movestepNo = 1;
        }
        else
        {
            movestepNo = mc.LastDiceNumber;
        }



        // Runs once the movement loop ends. A destination move resets HomeAnimation's scale and
        // asks for the active player. A pending kill runs SetkillLogic and then clears
        // KillingToken so it is not applied twice.
        move_animation = StartCoroutine(MovementAnimation((bool completed) =>
        {

            if (mc.movement_property == MovementProperty.destination)
            {
                mc.HomeAnimation.transform.localScale = Vector3.one;
                mc.GetActivePlayer();
            }

            if (mc.KillingToken)
            {
                mc.SetkillLogic();
                mc.KillingToken = false;
            }
        }));
    }

    IEnumerator MovementAnimation(Action<bool> callback)
    {
        // val counts the boxes reached in this move, and check ends the loop early at a finish
        // step. LocalScale keeps the starting scale so the last box can restore it.
        LudoMatchController.OnRemove_Player(this as LudoPlayer);

        int val = 0;
        bool PlaySound = true;
        bool ScaleUp = true, moveto = true;
        float Dist_Check = 0;
        Vector3 LocalScale = transform.localScale;
        bool check = false;
        Debug.Log("MovementAnimation , Movestep => " + movestepNo);
        while (val < movestepNo && !check)
        {
            Vector3 pos = Vector3.zero;

            // For step k the target is the next box, way_Point[k]; HomeAdventure boxes use their
            // first child's position. At -1 the target is HomeAdventure's first child and
            // roundCompleted is set.
            if (MovementStep != -1)
            {

                if (playerHome.way_Point[MovementStep].GetComponent<LudoBoxProperty>().box_type == BoxType.HomeAdventure)
                {
                    pos = playerHome.way_Point[MovementStep].transform.GetChild(0).position;
                }
                else
                {
                    pos = playerHome.way_Point[MovementStep].position;
                }

                roundCompleted = false;

            }
            else
            {
                roundCompleted = true;

                pos = playerHome.HomeAdventure.transform.GetChild(0).position;

            }



            // In ONLY_KILL mode a token already at step 57 is eased onto way_Point[56] by
            // FinishLineAnimation and reported to that box, instead of taking the per-frame
            // approach below.
            if (GS.Inst.gameMode == GS.GAME_MODE.ONLY_KILL && MovementStep == 57)
            {
                // Final line ke liye special animation
                Transform lastBox = playerHome.way_Point[56];
                Vector3 midpoint = (lastBox.position + transform.position) / 2;
                yield return StartCoroutine(FinishLineAnimation(midpoint, lastBox.position));
                lastBox.GetComponent<LudoBoxProperty>().CheckKILLORNot(this as LudoPlayer);
            }
            else
            {
                // ONLY_KILL mode lerps out of home at rate 8 and otherwise starts one 0.2 s iTween
                // per box, guarded by moveto. The other mode lerps every frame at rate 18,
                // covering about 30% of the remaining gap per frame at 60 fps.
                if (GS.Inst.gameMode == GS.GAME_MODE.ONLY_KILL)
                {
                    if (MovementStep == 0)
                    {
                        transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 8f);
                    }
                    else if (moveto)
                    {
                        moveto = false;
                        iTween.MoveTo(gameObject, iTween.Hash("position", pos, "time", 0.2f));
                    }
                }
                else
                {
                    transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 18f);
                }

            

                float Disatnce = Vector3.Distance(transform.position, pos);
                if (Dist_Check == 0)
                {
                    Dist_Check = Disatnce;
                }

                // Within 0.02 units the box counts as reached: the per-box flags reset, both
                // counters advance, and any running tween is stopped before the next box begins.
                if (Disatnce < 0.02f)
                {
                    Dist_Check = 0; ScaleUp = true; moveto = true;
                    val++; MovementStep++;
                    iTween.Stop(gameObject);
                    // Each box passed, except HomeAdventure boxes, shows a footprint in the home's
                    // colour for 0.4 s.
                    if (MovementStep > 0 && playerHome.way_Point[MovementStep - 1].GetComponent<LudoBoxProperty>().box_type != BoxType.HomeAdventure)
                    {
                        StartCoroutine(playerHome.way_Point[MovementStep - 1].GetComponent<LudoBoxProperty>().FootPrintAnim(playerHome.GetComponent<Image>().color, 0.4F));
                    }
                    // Only the last box restores the starting scale and is asked CheckKILLORNot;
                    // intermediate boxes re-arm the move sound for the next hop.
                    if (val == movestepNo)
                    {
                        transform.localScale = LocalScale;
                        if (MovementStep > 0)
                        {
                            playerHome.way_Point[MovementStep - 1].GetComponent<LudoBoxProperty>().CheckKILLORNot(this as LudoPlayer);
                        }
                    }
                    else
                    {
                        PlaySound = true;
                    }

                    if (GS.Inst.gameMode == GS.GAME_MODE.ONLY_KILL)
                    {
                        // Reaching step 57 in ONLY_KILL mode ends the move with a coloured
                        // particle and the ReachHome sound. Four-player tables pick the colour by
                        // playerHome.player index 0 to 3; other tables use playerHome.color.
                        if (MovementStep == 57)
                        {
                            if (GS.Inst.gameTableType == GS.GAME_TABLE_TYPE.FOUR_PLAYERS)
                            {
                                if (playerHome.player == 0)
                                {
                                    PlayDestinationParticle(GameManager.Inst.Red);

                                }
                                else if (playerHome.player == 1)
                                {
                                    PlayDestinationParticle(GameManager.Inst.Green);
                                }
                                else if (playerHome.player == 2)
                                {
                                    PlayDestinationParticle(GameManager.Inst.Yellow);
                                }
                                else if (playerHome.player == 3)
                                {
                                    PlayDestinationParticle(GameManager.Inst.Blue);
                                }
                            }
                            else
                            {
                                if (playerHome.color == COLOR.red)
                                {
                                    PlayDestinationParticle(GameManager.Inst.Red);

                                }
                                else if (playerHome.color == COLOR.green)
                                {
                                    PlayDestinationParticle(GameManager.Inst.Green);
                                }
                                else if (playerHome.color == COLOR.blue)
                                {
                                    PlayDestinationParticle(GameManager.Inst.Blue);
                                }
                                else if (playerHome.color == COLOR.yellow)
                                {
                                    PlayDestinationParticle(GameManager.Inst.Yellow);
                                }
                            }


                            SoundManager.Inst.PlaySound(LudoGS.Inst.ReachHome);
                            check = true;
                        }
                    }
                    else
                    {
                        // Trace from step 13 with a 4: arrivals give 14, then 15 with steps left,
                        // so MovementStep becomes -1. Next comes HomeAdventure (back to 0), then
                        // way_Point[0] (step 1), where the token ends.
                        if (MovementStep == 15 && val != movestepNo)
                        {
                            MovementStep = -1;
                        }
                        // Step 24 ends the move at once: val is forced to movestepNo so no further
                        // box is taken, and the colour comes from the player index.
                        if (MovementStep == 24)
                        {
                            val = movestepNo;

                            if (playerHome.player == 0)
                            {
                                PlayDestinationParticle(GameManager.Inst.Red);

                            }
                            else if (playerHome.player == 1)
                            {
                                PlayDestinationParticle(GameManager.Inst.Green);
                            }
                            else if (playerHome.player == 2)
                            {
                                PlayDestinationParticle(GameManager.Inst.Yellow);
                            }
                            else if (playerHome.player == 3)
                            {
                                PlayDestinationParticle(GameManager.Inst.Blue);
                            }

                            SoundManager.Inst.PlaySound(LudoGS.Inst.ReachHome);

                            check = true;
                        }
                    }

                }
                else if (Disatnce <= 0.6f)
                {
                    // Within 0.6 units a token outside ONLY_KILL mode eases toward 1.2 scale;
                    // farther away it grows toward 2.2, so each hop swells and settles.
                    if (GS.Inst.gameMode != GS.GAME_MODE.ONLY_KILL)
                    {
                        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1.2f, 1.2f, 1f), Time.deltaTime * 9f);
                    }
                }
                else
                {
                    if (PlaySound)
                    {
                        PlaySound = false;
                        // Invoke finds PlayMoveSound by its name, so renaming that method silently
                        // stops the move sound; PlaySound limits it to once per box.
                        Invoke("PlayMoveSound", 0f);
                    }

                    if (GS.Inst.gameMode == GS.GAME_MODE.ONLY_KILL)
                    {
                        // ONLY_KILL tokens play the scaleup clip once per box after leaving home,
                        // instead of lerping the scale.
                        if (MovementStep != 0)
                        {
                            if (ScaleUp)
                            {
                                transform.localScale = Vector3.one;
                                ScaleUp = false;
                                ScaleAnimator.Play("scaleup");

                            }
                        }
                    }
                    else
                    {

                        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(2.2f, 2.2f, 1f), Time.deltaTime * 10f);
                    }
                }
                // A zero-second wait yields until the next frame, so each loop pass is one frame
                // of movement.
                yield return new WaitForSeconds(0);

            }

        }



        // After the move, a token landing on a Star box plays the TokenSafe sound.
        if (MovementStep > 0 && playerHome.way_Point[MovementStep - 1].GetComponent<LudoBoxProperty>().box_type == BoxType.Star)
        {


            SoundManager.Inst.PlaySound(LudoGS.Inst.TokenSafe);
        }



        callback(true);
    }

    private void PlayDestinationParticle(Color color)
    {
        // Point games also pop the Plus56 popup to full size over 0.3 s; ClosePlus56Object shrinks
        // it again 1.6 s later.
        if (CallbackTarget.Instance.signUpData.game_type_name == "pointGame")
        {

            iTween.ScaleTo(GameManager.Inst.Plus56PopupAnimation, iTween.Hash(
         "x", 1,
         "y", 1,
         "z", 1,
         "time", 0.3f,
         "easetype", iTween.EaseType.easeInBounce));

            Invoke("ClosePlus56Object", 1.6f);
        }


        // A fresh copy of the board's destination particle is tinted through its main module and
        // destroyed after one second.
        GameObject Obj = Instantiate(LudoBoardController.Inst.destinationParticle.gameObject);

        var particle = Obj.GetComponent<ParticleSystem>().main;
        particle.startColor = color;

        Destroy(Obj, 1);
    }

    private void ClosePlus56Object()
    {
        iTween.ScaleTo(GameManager.Inst.Plus56PopupAnimation, iTween.Hash(
         "x", 0,
         "y", 0,
         "z", 0,
         "time", 0.3f,
         "easetype", iTween.EaseType.easeInBounce));

    }

    void PlayMoveSound()
    {

        SoundManager.Inst.PlaySound(LudoGS.Inst.MoveToken);
    }


    IEnumerator FinishLineAnimation(Vector3 midpoint, Vector3 target)
    {
        Debug.Log("<color=blue>FINIsh LINE ANIMATION>:::" + gameObject.name+ "</color>");

        // After 0.2 s the token settles to unit scale and starts a 0.5 s eased move. That move
        // ends together with the final 0.3 s wait, just before iTween.Stop.
        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(gameObject, iTween.Hash(
        "scale", new Vector3(1f, 1f, 1f),
        "time", 0.1f));

        iTween.MoveTo(gameObject, iTween.Hash(
            "position", target,
            "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine
        ));
        yield return new WaitForSeconds(0.2f);

        iTween.ScaleTo(gameObject, iTween.Hash(
        "scale", new Vector3(1f, 1f, 1f),
        "time", 0.1f));

        yield return new WaitForSeconds(0.3f);
        iTween.Stop(gameObject);
    }

    internal void SetPlayerIndex()
    {
        // Snaps a token on the board to its current box and reports it there; a token at step 0 is
        // left where it is.
        if (MovementStep != 0)
        {
            Vector3 pos = playerHome.way_Point[MovementStep - 1].position;
            transform.position = pos;
            playerHome.way_Point[MovementStep - 1].GetComponent<LudoBoxProperty>().CheckKILLORNot(this as LudoPlayer);
        }
    }

    internal void SetPlayerPosition(int index)
    {
        // Places the token directly at step index without animation, reporting it to whichever box
        // it lands on.
        LudoMatchController.OnRemove_Player(this as LudoPlayer);

        MovementStep = index;
        Vector3 pos;

        if (MovementStep != 0)
        {
            pos = Vector3.zero;

            if (GS.Inst.gameMode == GS.GAME_MODE.ONLY_KILL)
            {
                pos = playerHome.way_Point[MovementStep - 1].position;
            }
            else
            {
                // Outside ONLY_KILL mode the step is capped at 24, so index 30 puts the token on
                // way_Point[23].
                if (MovementStep > 24)
                {
                    MovementStep = 24;
                    pos = playerHome.way_Point[MovementStep - 1].position;
                }
                else
                {
                    pos = playerHome.way_Point[MovementStep - 1].position;
                }
            }

            transform.position = pos;
            playerHome.way_Point[MovementStep - 1].GetComponent<LudoBoxProperty>().CheckKILLORNot(this as LudoPlayer);
        }
        else if (roundCompleted)
        {
            // Step 0 after a completed round is reported to HomeAdventure without moving the
            // transform.
            playerHome.HomeAdventure.GetComponent<LudoBoxProperty>().CheckKILLORNot(this as LudoPlayer);
        }
        else
        {
            // playerno is 1-based, so token 1 sits on home_point[0].
            pos = (playerHome.home_point[playerno - 1]).transform.position;
            transform.position = pos;
            (playerHome.home_point[playerno - 1]).GetComponent<LudoBoxProperty>().CheckKILLORNot(this as LudoPlayer);
        }
    }

    public void StarGoAnim()
    {
        SoundManager.Inst.PlaySound(LudoGS.Inst.TokenKill);
        Debug.Log("STAR GO ANIMMMM>>::" + MovementStep);
        // Storing the handle lets StOPCOroutine halt the return journey.
        home_animation = StartCoroutine(GoHomeAnimation());
    }
    public IEnumerator GoHomeAnimation()
    {
        LudoMatchController.OnRemove_Player(this as LudoPlayer);
        bool check = false;
        // In point games a token at step 0 goes straight home. In other games that happens at step
        // -1, and step 0 walks back through HomeAdventure instead.
        var index = CallbackTarget.Instance.signUpData.game_type_name == "pointGame" ? 1 : 0;
        if (MovementStep >= index)
        {
            while (MovementStep >= 0 && !check)
            {
                // Walks back one box at a time: for step k the target is way_Point[k-1], or
                // HomeAdventure's first child at step 0. Speed is 80 or 90 units per second
                // depending on mode.
                Vector3 pos = MovementStep > 0 ? playerHome.way_Point[MovementStep - 1].position : playerHome.HomeAdventure.transform.GetChild(0).position;

                if (GS.Inst.gameMode == GS.GAME_MODE.ONLY_KILL)
                {
                    transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * 80f);
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * 90f);
                }

                // Trace from step 3: the token already sits on way_Point[2], so the step drops to
                // 2, then it runs to way_Point[1] and way_Point[0]. Dropping to 0 there hands over
                // to movetoHome.
                if (Vector3.Distance(transform.position, pos) < 0.2f)
                {
                    MovementStep--;
                    if (MovementStep <= 0)
                    {
                        MovementStep = 0;
                        Vector3 homeTarget = (playerHome.home_point[playerno - 1]).transform.position;
                        movetoHome(homeTarget);
                        check = true;
                    }
                }
                yield return new WaitForSeconds(0);
            }
        }
        else if (MovementStep == index - 1)
        {
            // A token already at its home step goes straight to its home point at 15 units per
            // second and reports there once within 0.02 units.
            MovementStep = 0;
           Vector3 homeTarget = (playerHome.home_point[playerno - 1]).transform.position;

            check = false;
            while (!check)
            {
                transform.position = Vector3.MoveTowards(transform.position, homeTarget, Time.deltaTime * 15f);

                if (Vector3.Distance(transform.position, homeTarget) < 0.02f)
                {
                    (playerHome.home_point[playerno - 1]).GetComponent<LudoBoxProperty>().CheckKILLORNot(this as LudoPlayer);
                    check = true;

                }
                yield return new WaitForSeconds(0);
            }
        }

    }

    private void movetoHome(Vector3 target)
    {
        // Resets the scale before a 1.5 s tween. When it finishes, iTween calls oncompletehome by
        // name on this object, so that method must keep its name.
        this.transform.localScale = Vector3.one;
        Debug.Log("moving from here");
        iTween.MoveTo(this.gameObject, iTween.Hash("position", target, "time", 1.5f, "oncomplete", "oncompletehome"));
    }

    /// <summary>
    /// Reports the arrival to the same home point box that SetPlayerPosition uses for a token at
    /// step 0.
    /// </summary>
    void oncompletehome()
    {
        (playerHome.home_point[playerno - 1]).GetComponent<LudoBoxProperty>().CheckKILLORNot(this as LudoPlayer);
    }
}
