/*
 * Serializable record of one player's id, name, picture, seat, timer, balances and profile labels,
 * stored in TableInfo's user list.
 */
using UnityEngine;
using SimpleJSON;
using System;

namespace Rummy
{
    [Serializable]
    public class UserData
    {
        public string UserId;
        public string UserName;
        public string UserProfilePicture;
        public int UserSeatIndex;
        public int MySecondayTimer;

        public double Rs;
        public double Chips;
        public string LeaderBoardRank;
        public string Club;
        public string Level;
        public string mobileNumber;

        public UserData()
        {
            UserId = "";
            UserName = "";
            UserProfilePicture = "";
            // A seat of -1 keeps a fresh record distinct from seat index 0; strings start empty
            // rather than null.
            UserSeatIndex = -1;
            MySecondayTimer = 0;
            Rs = 0;
            Chips = 0;
            LeaderBoardRank = "";
            Club = "";
            Level = "";
            mobileNumber = "";
        }
    }
}
