/*
 * Scene-wide singleton, assigned in Awake, that holds dice, token and sound assets plus turn
 * settings. Awake fixes the turn length at 30 seconds, overriding any inspector value; the dice
 * timer writes remainingTurnFraction and the roll check reads it.
 */
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class LudoGS : MonoBehaviour {
    public static LudoGS Inst;
    public List<Sprite> Token_image;
    public Sprite AutoOn, AutoOff;
    public List<Sprite> dice_image;
    public List<Sprite> dice_anim;
    public AudioClip DiceRoll, MoveToken, UserTurn, TokenKill, TokenSafe, ReachHome, WinnerCheer;
    public Sprite ReloadDice;
    public float totalSecond;
    public float remainingTurnFraction;
    public int lastdicenumber;

    void Awake() {
        Inst = this;
        remainingTurnFraction = 0;
        totalSecond = 30;
        lastdicenumber = 0;
    }

    public static bool IsInternetConnection() {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            return true;
        }
        return false;
    }
}
