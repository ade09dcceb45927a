/*
 * Singleton that finds the UserLeftBg object in Awake; OpenUserTurnPopup, run as a coroutine,
 * shows it by scaling it to one and hides it again four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LudoGameController : MonoBehaviour {
    public static LudoGameController Inst;
    internal GameObject Userleft;
    void Awake() {
        Inst = this;
        Userleft = GameObject.Find("UserLeftBg");
    }
    internal IEnumerator OpenUserTurnPopup() {
        Userleft.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(4f);
        Userleft.transform.localScale = Vector3.zero;
    }
}
