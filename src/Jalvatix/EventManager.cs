/*
 * Holds the data shapes for messages exchanged with the game server. JsonData groups optional
 * sections such as an attack, a line cut, a soldier spawn, a game-over result and a departing
 * user, while Msg and LevelStatus carry table, user and tower health details. Every class is
 * marked Serializable so a JSON serializer can fill its public fields by name; the EventManager
 * component itself has empty Start and Update methods.
 */
using System;
using UnityEngine;

namespace Jalvatix
{
    public class EventManager : MonoBehaviour
    {
        private void Start() {}
        private void Update() {}
    }

    #region Classes

    /// <summary>
    /// Field names, underscores and spelling included, are the keys a name-matching serializer
    /// reads, so renaming a field changes which key it picks up.
    /// </summary>
    [System.Serializable]
    public class JsonData
    {
        public Msg msg;
        public Attack attack;
        public Linecut linecut;
        public Gameover gameover;
        public SpawnSoldierclass spawnSoldierclass; public LeaveUserData leave_user_data;
    }


    [System.Serializable]
    public class LeaveUserData
    {
        public string remaining_user;
    }

    [System.Serializable]
    public class Gameover
    {
        public string winner; public bool gameover;
    }

    [System.Serializable]
    public class Linecut
    {
        public string username;
        public string attacking_tower;
        public string attacked_tower;
    }

    [System.Serializable]
    public class SpawnSoldierclass
    {
        public string username;
        public string towerName;
        public string tagetTower;
    }

    [System.Serializable]
    public class Attack
    {
        public string username;
        public string attacking_tower;
        public string attacked_tower;
    }

    [System.Serializable]
    public class LevelStatus
    {
        public string event_name;
        public string username;
        /// <summary>
        /// level_name is an int here but a string in Msg.
        /// </summary>
        public int level_name;
        public int playerTowerHealth;
        public int Tower1;
        public int Tower2;
        public int Tower3;
        public int Tower4;
        public int Tower5;
        public int Tower6;
        public int Tower7;
    }

    [System.Serializable]
    public class Msg
    {

        public string username;
        public int table_id;
        public int user_count;
        public string level_name;
        public string second_user;
        public int player_tower_health;
        public LevelStatus level_status;
    }


    [System.Serializable]
    public class SignUp
    {
        public string event_name;
        public string another_user;
        public JsonData jsonData;
        public int table_id;
    }
    #endregion
}
