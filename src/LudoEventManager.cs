/*
 * Static events announce changes to the profile picture, user name, cash and chips. Each Update
 * method raises its event only when a handler is attached, so a call with no listeners does
 * nothing.
 */
using System;
using UnityEngine;

public class LudoEventManager : MonoBehaviour {
    public static event Action<Sprite> OnUpdateProfile;
    public static event Action<string> OnUpdateUserName;
    public static event Action<string> OnUpdateCash;
    public static event Action<string> OnUpdateChips;
    public static void UpdateProfile(Sprite sprite) {
        if (OnUpdateProfile != null) {
            OnUpdateProfile(sprite);
        }
    }
    public static void UpdateName(string str) {
        if (OnUpdateUserName != null) {
            OnUpdateUserName(str);
        }
    }
    public static void UpdateCash(string str) {
        if (OnUpdateCash != null) {
            OnUpdateCash(str);
        }
    }
    public static void UpdateChips(string str) {
        if (OnUpdateChips != null) {
            OnUpdateChips(str);
        }
    }
}
