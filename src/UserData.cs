/*
 * Plain holder for the signed-in user's profile, balances and table state. The constructor sets
 * most strings to empty, the numbers to zero and RemoveAds to false. It gives the four SP_ fields
 * fixed tag strings. UserType, PicUrl and Socket_ID are not set there and stay null until
 * assigned.
 */
using UnityEngine;

public class UserData
{
    public UserData()
    {
        ID = "";
        Name = "";
        MobileNo = "";
        Email = "";
        Password = "";
        Ult = "";
        OTP = "";
        Chips = 0;
        Cash = 0;
        ReferalCode = "";
        RemoveAds = false;
        Game_Type = "";
        SP_GUEST = "mobile";
        SP_FB = "FB";
        SP_GOOGLE = "GGL";
        SP_INSTA = "INST";
        Current_Table_ID = "";
        // Starts at 0, but SP handling resets it to -1 before a rejoin.
        Player_Seat = 0;
        DOB = "";
        Gender = "";
        Address = "";
        PinCode = "";
        State = "";
        level = 0;
        FullName = "";
    }
    #region User info

    public string ID;
    public string Name ;
    public string Email;
    public string OTP;
    public string ReferalCode;
    public string MobileNo;
    public string Password;
    /// <summary>
    /// Not set by the constructor, so this is null on a new instance.
    /// </summary>
    public string UserType;
    public string PicUrl;
    public double Chips;
    public double Cash;
    public int level;
    public string Socket_ID;
    /// <summary>
    /// Ult and RemoveAds are internal, unlike the other fields, so code outside the assembly cannot
    /// reach them.
    /// </summary>
    internal string Ult;
    internal bool RemoveAds;

    public string SP_GUEST;
    public string SP_FB;
    public string SP_GOOGLE;
    public string SP_INSTA;
    public string Game_Type;
    public string DOB;
    public string Gender;
    public string Address;
    public string FullName;
    public string PinCode;
    public string State;
    /// <summary>
    /// Empty until an SP message names a table to rejoin.
    /// </summary>
    public string Current_Table_ID;
    public int Player_Seat;

    #endregion


}
