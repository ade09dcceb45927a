// Rummy's dashboard: the lobby's slide anchors, table chooser, user name, and its mode and game buttons.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    /// <summary>
    /// The lobby dashboard. Side panels slide between its Center and Right anchors, the table
    /// chooser opens over it, and it shows the user's name. Its mode tabs and game buttons pick
    /// what the table chooser looks for.
    /// </summary>
    public class DashBoard : MonoBehaviour
    {
        public static DashBoard Inst;

        public GameObject Center;
        public GameObject Right;
        public GameObject ChooseTableBg;
        public Text UserTxt;

        void Awake()
        {
            Inst = this;
        }

        void Start()
        {
            UserTxt.text = GameManager.Inst._userProfile.UserName;
        }

        /// <summary>
        /// A mode tab: "CASH", "PRACTICE" or "PLAYWITHFRIEND", which the table then plays.
        /// </summary>
        public void SelectMode(string mode)
        {
            GlobalClass.Inst.gameMode = (GameMode)Enum.Parse(typeof(GameMode), mode);
        }

        /// <summary>
        /// A game button: "Point", "Pool", "Deal" or "Raise". Opens that game's table chooser. The
        /// table scene takes the game from the player data, so the choice is kept there too.
        /// </summary>
        public void SelectGameType(string gameType)
        {
            GameModeManager.Inst.SetGameMode(gameType);
            CallbackTarget.Instance.signUpData.game_mode = gameType;
            SelectGame.Inst.SelectedGameMode(GlobalClass.Inst.typeOfRummy);
        }
    }
}
