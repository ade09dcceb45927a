/*
 * Holds the sprites, prefabs and lobby data that depend on the chosen rummy variant, and exposes
 * them through the static Inst. SetGameMode turns a lobby string into
 * GlobalClass.Inst.typeOfRummy. CheckGameModeandSetUI then copies that variant's public sprites
 * into the internal fields that other code reads, such as CardBackImg for the deal animation.
 * SelectGameDataHere reads a server list of table categories into two lists kept in the same order
 * and picks the first id. The class also keeps a local clock label current and clears the
 * group-type UI when the user has dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using System.Linq;
using BestHTTP.SocketIO;
using Rummy;

namespace Rummy
{
    public class GameModeManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so any read before this object wakes finds null, and if several instances
        /// wake, the last one wins.
        /// </summary>
        public static GameModeManager Inst;
        public List<Sprite> AllCardSprite = new List<Sprite>();
        public List<Sprite> PlayingPngs = new List<Sprite>();
        public List<Sprite> _Sprits = new List<Sprite>();
        public List<Sprite> Preloader = new List<Sprite>();
        /// <summary>
        /// Looked up by prefab name, as in the "CardBack" search during dealing.
        /// </summary>
        public List<GameObject> AllPrefabs = new List<GameObject>();

        public Sprite PointsBackCard, PointsTable, PointsHeader, PointsRummytext, PointsOpenFinishSlot,
            PoolBackCard, PoolTable, PoolHeader, PoolRummytext,
            DealBackCard, DealTable, DealHeader, DealRummytext,
            RaiseBackCard, RaiseTable, RaiseHeader, RaiseRummytext,
            ClassicBackCard, ClassicTable, ClassicHeader, ClassicRummytext, DeclareBtnPoints, DeclareBtnDeal;

        /// <summary>
        /// These are filled only by CheckGameModeandSetUI and stay null until it has run for a
        /// known variant.
        /// </summary>
        internal Sprite CardBackImg, Table, Header, GameModeText, Open_And_Finish_SlotBG;

        /// <summary>
        /// ServerList[k] and CatidList[k] come from the same server entry, so the two lists must be
        /// filled together.
        /// </summary>
        public List<float> ServerList = new List<float>();
        public List<string> CatidList = new List<string>();

        public GameObject RummyPlaying;
        public Image DeclareBtn;
        public GameObject TempSignInScreen;
        public List<GameObject> AllManager = new List<GameObject>();
        internal string _catid;
        internal bool isInternetReconnect, canUpdateExitMsg;

        internal string CurrentTurnUserID;

        public GameObject GroupTypeParent, PribeVoLogoLoader;
        internal bool isFromUTS, JoinPlayerExicutionOnGoing;

        void Awake()
        {
            Inst = this;
        }

        void Start()
        {
            // Locks the screen to landscape when the scene starts.
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }

        public Text DateAndTimeText;
        private void Update()
        {
            // Runs every frame and shows local time as day-month-year with a 12-hour clock.
            DateAndTimeText.text = DateTime.UtcNow.ToLocalTime().ToString("dd-MM-yyyy  hh:mm:ss");
        }

        internal void RemoveGroupType()
        {
            // Hides the parent at once while its children are removed.
            GroupTypeParent.transform.localScale = Vector3.zero;
            // DestroyImmediate removes a child right away and shifts later indices down, so one
            // for pass skips every other child. With four children the first pass removes the
            // first and third, the next pass removes the second, and a third pass removes the
            // last; the do-while repeats until none remain.
            do
            {
                for (int i = 0; i < GroupTypeParent.transform.childCount; i++)
                {
                    if (GroupTypeParent.transform.GetChild(i).gameObject != null)
                    {
                        DestroyImmediate(GroupTypeParent.transform.GetChild(i).gameObject);
                    }
                }

            } while (GroupTypeParent.transform.childCount != 0);
        }

        internal void CheckUserStatus()
        {
            // Only a Drop status clears the group-type UI; any other status leaves it as it is.
            if (PlayerController.Inst._userStatus.Equals(UserStatus.Drop))
            {
                Inst.RemoveGroupType();
            }
        }

        internal void CheckGameModeandSetUI()
        {
            switch (GlobalClass.Inst.typeOfRummy)
            {
                case TypeOfRummy.POINTS_RUMMY:
                    CardBackImg = PointsBackCard;
                    Table = PointsTable;
                    Header = PointsHeader;
                    GameModeText = PointsRummytext;
                    // All variants except deals use the points declare button, and every variant
                    // uses the points open-and-finish slot background.
                    DeclareBtn.sprite = DeclareBtnPoints;
                    Open_And_Finish_SlotBG = PointsOpenFinishSlot;
                    break;
                case TypeOfRummy.POOL_RUMMY:
                    CardBackImg = PoolBackCard;
                    Table = PoolTable;
                    Header = PoolHeader;
                    GameModeText = PoolRummytext;
                    DeclareBtn.sprite = DeclareBtnPoints;
                    Open_And_Finish_SlotBG = PointsOpenFinishSlot;
                    break;
                case TypeOfRummy.DEALS_RUMMY:
                    CardBackImg = DealBackCard;
                    Table = DealTable;
                    Header = DealHeader;
                    GameModeText = DealRummytext;
                    DeclareBtn.sprite = DeclareBtnDeal;
                    Open_And_Finish_SlotBG = PointsOpenFinishSlot;
                    break;
                case TypeOfRummy.RAISE_RUMMY:
                    CardBackImg = RaiseBackCard;
                    Table = RaiseTable;
                    Header = RaiseHeader;
                    GameModeText = RaiseRummytext;
                    DeclareBtn.sprite = DeclareBtnPoints;
                    Open_And_Finish_SlotBG = PointsOpenFinishSlot;
                    break;
                case TypeOfRummy.CLASSIC:
                    CardBackImg = ClassicBackCard;
                    Table = ClassicTable;
                    Header = ClassicHeader;
                    GameModeText = ClassicRummytext;
                    DeclareBtn.sprite = DeclareBtnPoints;
                    Open_And_Finish_SlotBG = PointsOpenFinishSlot;
                    break;
                // An unknown variant leaves the sprites from the last call in place.
                default:
                    break;
            }
        }

        internal Sprite GetPlayingSprite(string SpriteName)
        {
            // Linear search by sprite name that returns the first match, or null when none
            // matches.
            return PlayingPngs.Find(x => x.name == SpriteName);
        }

        public void SetGameMode(string Gamemode)
        {
            // Matching is exact and case-sensitive; an unrecognised string leaves typeOfRummy
            // unchanged.
            switch (Gamemode)
            {
                case "Point":
                    GlobalClass.Inst.typeOfRummy = TypeOfRummy.POINTS_RUMMY;
                    break;
                case "Pool":
                    GlobalClass.Inst.typeOfRummy = TypeOfRummy.POOL_RUMMY;
                    break;
                case "Deal":
                    GlobalClass.Inst.typeOfRummy = TypeOfRummy.DEALS_RUMMY;
                    break;
                case "Raise":
                    GlobalClass.Inst.typeOfRummy = TypeOfRummy.RAISE_RUMMY;
                    break;
                case "Classic":
                    GlobalClass.Inst.typeOfRummy = TypeOfRummy.CLASSIC;
                    break;
                default:
                    break;
            }
        }

        public void SelectGameDataHere(JSONObject Data)
        {
            // ServerList is cleared in place, but CatidList is replaced, so any other holder of
            // the old id list keeps its old contents.
            ServerList.Clear();
            CatidList = new List<string>();
            Debug.Log("<Color> ♥ Data Count ♥ </Color>" + Data.Count);

            Debug.Log("GlobalClass.Inst.typeOfRummy::" + GlobalClass.Inst.typeOfRummy);
            // The numeric field depends on the variant: "cpp" for points, "fee" for pool and
            // deals, "min" for raise; classic and any other variant add nothing to either list.
            if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POINTS_RUMMY))
            {
                for (int i = 0; i < Data.Count; i++)
                {
                    // The invariant culture makes a value such as "0.5" parse the same on every
                    // device locale; text that is not a number makes float.Parse throw, and the
                    // lists keep the entries read before it.
                    ServerList.Add(float.Parse(Data[i].GetField("cpp").ToString(), CultureInfo.InvariantCulture));
                    // Ids are trimmed of the characters in ELDAVEXConfig.Inst.trim_char_arry
                    // before being stored.
                    CatidList.Add(Data[i].GetField("_id").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                }
            }
            else if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY))
            {
                for (int i = 0; i < Data.Count; i++)
                {
                    ServerList.Add(float.Parse(Data[i].GetField("fee").ToString(), CultureInfo.InvariantCulture));
                    CatidList.Add(Data[i].GetField("_id").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                }
            }
            else if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.DEALS_RUMMY))
            {
                Debug.Log("<color> ♥ DEAL RUMMY </color>");
                for (int i = 0; i < Data.Count; i++)
                {
                    ServerList.Add(float.Parse(Data[i].GetField("fee").ToString(), CultureInfo.InvariantCulture));
                    CatidList.Add(Data[i].GetField("_id").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                }
            }
            else if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.RAISE_RUMMY))
            {
                for (int i = 0; i < Data.Count; i++)
                {
                    ServerList.Add(float.Parse(Data[i].GetField("min").ToString(), CultureInfo.InvariantCulture));
                    CatidList.Add(Data[i].GetField("_id").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                }
            }

            // Defaults the selection to the first category; none when Data was empty or the
            // variant is classic, since then no ids were added.
            _catid = CatidList.Count > 0 ? CatidList[0] : null;
        }
    }
}
