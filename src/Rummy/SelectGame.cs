/*
 * Drives the lobby screen where the player picks a rummy variant's stake, player count, pool size
 * and table theme, then asks the server over the socket to find or create a table. Start gathers
 * buttons, panels and labels by scene name. SelectGameDataHere turns the server's stake entries
 * into the parallel ServerList and CatidList and a stepped slider with one marker per entry, so
 * slider index i means ServerList[i] and CatidList[i]. PlusValue, MinusValue and SliderUp move
 * that index and keep _catid and the visible value in step. Player-count buttons send a request at
 * once, while PlayNow either joins directly in practice mode or opens a confirmation popup whose
 * ten-second countdown, or its play button, sends the request built from themeName, _catid and
 * _poolId.
 */
using DG.Tweening;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Rummy.ELDAVEXConfig;

namespace Rummy
{
    /// <summary>
    /// Reads GlobalClass.Inst.typeOfRummy and gameMode in many methods but never sets them, so each
    /// handler behaves according to the variant and mode chosen before it runs.
    /// </summary>
    public class SelectGame : MonoBehaviour
    {
        /// <summary>
        /// Static handle to the instance; Awake assigns it, so with more than one SelectGame in the
        /// scene the last one to wake is kept.
        /// </summary>
        public static SelectGame Inst;

        // _______Images_________________________
        [Header("Sprite SelecteSp And UnSelected")]
        public Sprite SelecteSp;
        public Sprite UnSelected;


        /// <summary>
        /// Start appends each parent's children here in hierarchy order, so button i is child i;
        /// the selection methods loop over a list's Count while indexing GetChild(i) on the same
        /// parent.
        /// </summary>
        [Header("PlayerSelectionButtonlist")]
        public List<Button> PlayerSelectionBtnList = new List<Button>();    //     PlayerSelection Btn list.
        [Header("PlayerSelectionDealsButtonlist")]
        public List<Button> PlayerSelectionDealsBtnList = new List<Button>();   //   Deals  PlayerSelection Btn list.
        [Header("SelectGameTypeRaiseBtnlist")]
        public List<Button> PlayerSelectionRaisebtnList = new List<Button>();  // raise  PlayerSelection Btn list.
        [Header("PlayerSelectionPoolButtonlist")]
        public List<Button> PlayerSelectPoolbtnList = new List<Button>();  //   Pool   PlayerSelection Btn list.
        public List<Button> SelectPoolbtnList = new List<Button>();  //   Pool  SelectGameTypePool Btn list.
        public List<Button> ChooseTableBtnList = new List<Button>(); // Choose table btn list.
        // ____Select Games ________

        [Header("SelectGameTypeAllObject")]
        public GameObject SelectGameTypePoint;
        public GameObject SelectGameTypeDeal;
        public GameObject SelectGameTypePool;
        public GameObject SelectGameTypeRaise;
        //_______Players selection all object__
        public GameObject PlayerSelectionBg;
        public GameObject PlayerSelectionDeals;
        public GameObject PlayerSelectionRaise;
        public GameObject PlayerSelectionPoolBg;
        public GameObject SelectGameTypePoolBg;
        // _______Tabel Selection All Object_____
        [Header("ChooseTableContent")]
        public GameObject ChooseTableContent;
        [Header("Slider")]
        public GameObject checkPoint;
        public Slider SliderPointValue;
        // _______Slected Value thumbs_____
        double final_value;
        internal double range;

        /// <summary>
        /// Smallest and largest stake from the latest data load, shown by CallthisFunction; they
        /// stay 50 and 1000 until SelectGameDataHere replaces them.
        /// </summary>
        internal double minval = 50, maxval = 1000;

        /// <summary>
        /// World positions of the slider handle recorded by SliderPart, one per step plus one
        /// extra, used by SpawnCheckPointOnVector to place markers.
        /// </summary>
        public List<Vector3> AllpartPos = new List<Vector3>();
        /// <summary>
        /// Step indices 0..N built by SliderPart; SliderUp scans adjacent pairs of it to find the
        /// step under the handle.
        /// </summary>
        public List<int> intValues = new List<int>();
        /// <summary>
        /// Stake for each slider step, from the cpp field for points rummy or the fee field for
        /// pool rummy, in the order the server sent them.
        /// </summary>
        public List<float> ServerList = new List<float>();
        /// <summary>
        /// Category id for each step, parallel to ServerList, so one index gives a stake and its
        /// id.
        /// </summary>
        public List<string> CatidList = new List<string>();

        [Header("Point Rummy")]
        public Text PointValue;


        [Header("Deal Rummy")]
        public Text EntryFeeValueDeal;

        [Header("Deal Rummy")]
        public Text EntryFeePoolValue;

        [Header("RaiseValue")]
        public Text StarPointValue;
        public Text MaxPointValue;
        public Text IncreaseValue;


        [Header("PopUp")]
        public GameObject GameInformationPopUp;
        public Text GameinfoTimertxt;
        /// <summary>
        /// Player count (2, 4 or 6) shown in the confirmation popup; set by NumberOfPlayerSelection
        /// only in cash and play-with-friend modes.
        /// </summary>
        public int SelectedPlayerInGameInfo = 0;
        /// <summary>
        /// Pool size sent with pool requests and shown in the popup title, 101 or 201 from
        /// PlayerSelectionOfPool.
        /// </summary>
        private int _poolId = 101;
        /// <summary>
        /// Table theme, red or cyan; Start calls ChooseTable(1), so it holds red before any request
        /// can be sent.
        /// </summary>
        private string themeName;
        /// <summary>
        /// Category id of the selected slider step, sent with join and create requests.
        /// </summary>
        private string _catid;
        private float Diff;
        /// <summary>
        /// Seconds left in the popup countdown; PlayNow resets it to 10 each time the popup opens.
        /// </summary>
        private float _totalTimer = 10;

        /// <summary>
        /// GameObject.Find returns only active objects, so the popup and its timer text must be
        /// active in the scene when Awake runs.
        /// </summary>
        void Awake()
        {
            Inst = this;
            GameInformationPopUp = GameObject.Find("GameInformationPopUp");
            GameinfoTimertxt = GameObject.Find("GameinfoTimertxt").GetComponent<Text>();
        }
        /// <summary>
        /// Runs after every Awake in the scene; the data and selection methods below depend on the
        /// lists and labels it fills.
        /// </summary>
        void Start()
        {
            SelecteSp = Resources.Load(GlobalClass.SpriteFolder + "tab_active", typeof(Sprite)) as Sprite;
            UnSelected = Resources.Load(GlobalClass.SpriteFolder + "tab_normal", typeof(Sprite)) as Sprite;
            // SpawnCheckPointOnVector clones this prefab, so an entry named PointFinder must exist
            // in GameModeManager.Inst.AllPrefabs.
            checkPoint = GameModeManager.Inst.AllPrefabs.Find(x => x.name == "PointFinder");
            #region SelectGame_Game-Game , Tournament.
            SelectGameTypePoint = GameObject.Find("SelectGameTypePoint");
            SelectGameTypeDeal = GameObject.Find("SelectGameTypeDeal");
            SelectGameTypePool = GameObject.Find("SelectGameTypePool");
            SelectGameTypeRaise = GameObject.Find("SelectGameTypeRaise");
            #endregion

            #region PlayersSelection_2,4,6.
            PlayerSelectionBg = GameObject.Find("PlayerSelectionBg");
            // One Button per child, in child order, so list index i matches GetChild(i) on the
            // same parent.
            for (int i = 0; i < PlayerSelectionBg.transform.childCount; i++)
            {
                PlayerSelectionBtnList.Add(PlayerSelectionBg.transform.GetChild(i).GetComponent<Button>());
            }


            PlayerSelectionDeals = GameObject.Find("PlayerSelectionDeals");
            for (int i = 0; i < PlayerSelectionDeals.transform.childCount; i++)  // deals player selector
            {
                PlayerSelectionDealsBtnList.Add(PlayerSelectionDeals.transform.GetChild(i).GetComponent<Button>());

            }
            PlayerSelectionRaise = GameObject.Find("PlayerSelectionRaise");
            for (int i = 0; i < PlayerSelectionRaise.transform.childCount; i++)  // raise player selector
            {
                PlayerSelectionRaisebtnList.Add(PlayerSelectionRaise.transform.GetChild(i).GetComponent<Button>());

            }
            PlayerSelectionPoolBg = GameObject.Find("PlayerSelectionPoolBg");
            for (int i = 0; i < PlayerSelectionPoolBg.transform.childCount; i++)  // pool player selector
            {
                PlayerSelectPoolbtnList.Add(PlayerSelectionPoolBg.transform.GetChild(i).GetComponent<Button>());

            }
            SelectGameTypePoolBg = GameObject.Find("SelectGameTypePoolBg");
            for (int i = 0; i < SelectGameTypePoolBg.transform.childCount; i++)  // Pool player selector
            {
                SelectPoolbtnList.Add(SelectGameTypePoolBg.transform.GetChild(i).GetComponent<Button>());

            }
            #endregion

            #region chooseTbale_red,cyan.
            // Each table choice is a child whose own first child is its selection indicator,
            // toggled by ChooseTable.
            ChooseTableContent = GameObject.Find("ChooseTableContent");
            for (int i = 0; i < ChooseTableContent.transform.childCount; i++)
            {
                ChooseTableBtnList.Add(ChooseTableContent.transform.GetChild(i).GetComponent<Button>());
            }
            #endregion

            //Slider, icon,value.
            #region SliderValueSelection.

            SliderPointValue = GameObject.Find("SliderPointValue").GetComponent<Slider>();
            PointValue = GameObject.Find("PointValueRstxt").GetComponent<Text>();
            EntryFeeValueDeal = GameObject.Find("EntryValueRstxt").GetComponent<Text>();
            EntryFeePoolValue = GameObject.Find("EntryFeePoolRstxt").GetComponent<Text>();
            StarPointValue = GameObject.Find("StartPointValueRstxt").GetComponent<Text>();
            MaxPointValue = GameObject.Find("MaxPointValueRstxt").GetComponent<Text>();
            IncreaseValue = GameObject.Find("InstructionValuetxt").GetComponent<Text>();
            #endregion
            // Selecting table 1 here makes red the default theme, so themeName is set before
            // PlayNow can send it.
            ChooseTable(1); // this meathod use For Default RedTable Selected.
        }

        /// <summary>
        /// Rebuilds the stake slider from a server array. Points rummy reads each entry's cpp field
        /// and pool rummy its fee field; both read _id. The first and last entries set minval and
        /// maxval, and SliderPart resizes the slider to one step per entry. For example, entries
        /// with cpp 0.1, 0.5 and 1 give a slider from 0 to 2 with minval 0.1 and maxval 1, and step
        /// 1 selects 0.5 with the second _id.
        /// </summary>
        public void SelectGameDataHere(JSONObject Data)
        {
            // Both lists are emptied first, so entries from an earlier load cannot shift the index
            // mapping.
            ServerList.Clear();
            CatidList = new List<string>();
            Debug.Log("<Color> ♥ Data Count ♥ </Color>" + Data.Count.ToString());
            if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POINTS_RUMMY))
            {
                for (int i = 0; i < Data.Count; i++)
                {
                    // InvariantCulture parses the decimal point the same on every device locale,
                    // so 0.5 is not misread where a comma is the decimal separator.
                    ServerList.Add(float.Parse(Data[i].GetField("cpp").ToString(), CultureInfo.InvariantCulture));
                    CatidList.Add(Data[i].GetField("_id").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    // With a single entry only this branch runs, so maxval keeps its earlier
                    // value.
                    if (i == 0)
                    {
                        minval = double.Parse(Data[i].GetField("cpp").ToString(), CultureInfo.InvariantCulture);
                    }
                    else if (i == Data.Count - 1)
                    {
                        maxval = double.Parse(Data[i].GetField("cpp").ToString(), CultureInfo.InvariantCulture);
                    }
                }
                // Runs after the loop, so the step count equals the number of entries just read.
                SliderPart(Data.Count);
                MaxPointValue.text = Data[Data.Count - 1].GetField("cpp").ToString();
            }
            else if (GlobalClass.Inst.typeOfRummy.Equals(TypeOfRummy.POOL_RUMMY))
            {
                for (int i = 0; i < Data.Count; i++)
                {
                    ServerList.Add(float.Parse(Data[i].GetField("fee").ToString(), CultureInfo.InvariantCulture));
                    CatidList.Add(Data[i].GetField("_id").ToString().Trim(ELDAVEXConfig.Inst.trim_char_arry));
                    if (i == 0)
                    {
                        minval = double.Parse(Data[i].GetField("fee").ToString(), CultureInfo.InvariantCulture);
                    }
                    else if (i == Data.Count - 1)
                    {
                        maxval = double.Parse(Data[i].GetField("fee").ToString(), CultureInfo.InvariantCulture);
                    }
                }
                SliderPart(Data.Count);
                MaxPointValue.text = Data[Data.Count - 1].GetField("fee").ToString();
            }
            // Must follow SliderPart, because marker positions come from the AllpartPos list that
            // SliderPart fills.
            SpawnCheckPointOnVector();
            // Returns the handle to step 0 and shows the first entry; the ServerList[0] and
            // CatidList[0] reads need at least one entry, and only the points and pool branches
            // add entries.
            SliderPointValue.value = 0;
            PointValue.text = ServerList[0].ToString();
            EntryFeeValueDeal.text = ServerList[0].ToString();
            EntryFeePoolValue.text = ServerList[0].ToString();
            StarPointValue.text = ServerList[0].ToString();
            IncreaseValue.text = "+0.1";

            _catid = CatidList[0];


            #region CashMode_Change Sprite.
            // Cash mode labels the value captions as entry fees; practice mode below sets the same
            // RsValue sprite but point-value captions, and other modes leave captions unchanged.
            if (GlobalClass.Inst.gameMode == GameMode.CASH)
            {

                PointValue.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");
                EntryFeeValueDeal.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");
                EntryFeePoolValue.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");
                StarPointValue.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");
                MaxPointValue.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");
                IncreaseValue.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");


                GameObject.Find("Handle").GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");

                GameObject.Find("TypePointRummyValuetxt").GetComponent<Text>().text = "Entry Fees";
                GameObject.Find("TypeDealRummyValuetxt").GetComponent<Text>().text = "Entry Fees";
                GameObject.Find("TypePoolRummyValuetxt").GetComponent<Text>().text = "Entry Fees";
                GameObject.Find("TypeRaiseStartPointValuetxt").GetComponent<Text>().text = "Start Entry Fees";
                GameObject.Find("TypeRaiseMaxPointValuetxt").GetComponent<Text>().text = "Max Entry Fees";


            }
            #endregion
            #region UpdateSelectGameType_PointValue.

            else if (GlobalClass.Inst.gameMode == GameMode.PRACTICE)
            {


                PointValue.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");
                EntryFeeValueDeal.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");
                EntryFeePoolValue.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");
                StarPointValue.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");
                MaxPointValue.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");
                IncreaseValue.transform.parent.GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");


                GameObject.Find("Handle").GetComponent<Image>().sprite = GameModeManager.Inst._Sprits.Find(x => x.name == "RsValue");


                GameObject.Find("TypePointRummyValuetxt").GetComponent<Text>().text = "Point value";
                GameObject.Find("TypeDealRummyValuetxt").GetComponent<Text>().text = "Entry Fee";
                GameObject.Find("TypePoolRummyValuetxt").GetComponent<Text>().text = "Entry Fee";
                GameObject.Find("TypeRaiseStartPointValuetxt").GetComponent<Text>().text = "Start Point Value :";
                GameObject.Find("TypeRaiseMaxPointValuetxt").GetComponent<Text>().text = "Max Point Value :";

            }

            #endregion
        }

        /// <summary>
        /// Selects the first player-count option, which also sends that option's table request,
        /// then fills every value label from minval and maxval instead of the slider's current
        /// step.
        /// </summary>
        public void CallthisFunction()
        {

            NumberOfPlayerSelection(1);
            PointValue.text = minval.ToString();
            EntryFeeValueDeal.text = minval.ToString();
            EntryFeePoolValue.text = minval.ToString();
            StarPointValue.text = minval.ToString();
            MaxPointValue.text = maxval.ToString();
            IncreaseValue.text = "+0.1";
        }

        /// <summary>
        /// Turns the slider into an integer index 0..NumberOfParts-1 and records where the handle
        /// sits at each step by setting value to each step in turn and storing the handle's world
        /// position, then returning to 0. Because Slider clamps to maxValue, the last pass records
        /// the final step twice. With 4 parts: maxValue 3, intValues [0,1,2,3,4], positions for
        /// values 0,1,2,3,3.
        /// </summary>
        public void SliderPart(float NumberOfParts)
        {
            // Old markers are removed before new positions are measured, so a reload does not keep
            // markers from the previous list.
            if (GameObject.Find("SliderBackground").transform.childCount > 0)
            {
                DestroyCheckPoint();
            }

            AllpartPos.Clear();
            intValues.Clear();
            Diff = 0;

            // Step 0 and its handle position go in before the loop, so index i in both lists lines
            // up with slider value i.
            intValues.Add(0);
            SliderPointValue.value = 0;
            AllpartPos.Add(SliderPointValue.handleRect.transform.position);

            SliderPointValue.minValue = 0;
            SliderPointValue.maxValue = NumberOfParts - 1;
            SliderPointValue.minValue = 0;
            SliderPointValue.maxValue = NumberOfParts - 1;
            for (int i = 0; i < NumberOfParts; i++)
            {
                int round = i + 1;
                print("ROUND VALUE" + round.ToString());

                intValues.Add(round);
                SliderPointValue.value = round;
                AllpartPos.Add(SliderPointValue.handleRect.transform.position);
            }
            // Leaves the handle at step 0, matching the first entry that SelectGameDataHere
            // displays.
            SliderPointValue.value = 0;
        }

        /// <summary>
        /// Appends after the positions SliderPart recorded, so marker placement for existing steps
        /// is unchanged; SliderPart clears the list, so positions added before it are lost.
        /// </summary>
        internal void GetAllPos(Vector3 a)
        {
            AllpartPos.Add(a);
        }

        /// <summary>
        /// Moves one step right. Slider clamps value to maxValue, so at the last step the index
        /// stays at ServerList.Count - 1 and the lookups below stay in range.
        /// </summary>
        public void PlusValue()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            SliderPointValue.value = (int)SliderPointValue.value + 1;
            print("SliderPointValue.value " + SliderPointValue.value.ToString());
            SetvalueOfRs(ServerList[(int)SliderPointValue.value]);
            _catid = CatidList[(int)SliderPointValue.value];

        }
        /// <summary>
        /// Moves one step left; clamping to minValue 0 keeps the index at 0 on the first step.
        /// </summary>
        public void MinusValue()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            SliderPointValue.value = (int)SliderPointValue.value - 1;
            print("SliderPointValue.value " + SliderPointValue.value.ToString());
            SetvalueOfRs(ServerList[(int)SliderPointValue.value]);
            _catid = CatidList[(int)SliderPointValue.value];

        }

        public void SliderValueChange()
        {
        }
        /// <summary>
        /// Snaps a released handle to a whole step and selects that step's stake and id. It
        /// truncates the value and finds the adjacent pair in intValues that brackets it; since
        /// intValues holds consecutive integers, the match is at i equal to the truncated value.
        /// For example, 2.7 truncates to 2, matches i = 2 (1 &lt; 2 and 2 &gt;= 2), and selects
        /// ServerList[2].
        /// </summary>
        public void SliderUp()
        {
            for (int i = 1; i < intValues.Count; i++)
            {

                if (intValues[i - 1] < (int)SliderPointValue.value && intValues[i] >= (int)SliderPointValue.value)
                {
                    if (intValues[i] == (int)SliderPointValue.value)
                    {
                        SliderPointValue.value = intValues[i];
                        SetvalueOfRs(ServerList[i]);
                        _catid = CatidList[i];
                    }
                    else
                    {
                        SliderPointValue.value = intValues[i - 1];
                        SetvalueOfRs(ServerList[i - 1]);
                        _catid = CatidList[i - 1];
                    }
                    break;
                }

            }
            // Step 0 never satisfies intValues[i - 1] < 0 in the loop, so it is handled here.
            if ((int)SliderPointValue.value == 0)
            {
                SetvalueOfRs(ServerList[(int)SliderPointValue.value]);
                _catid = CatidList[0];
            }

        }
        /// <summary>
        /// Places one PointFinder marker per entry under SliderBackground at that step's recorded
        /// handle position, naming and labelling it with the entry's value; it reads
        /// AllpartPos[0..Count-1], and SliderPart fills Count + 1 positions.
        /// </summary>
        void SpawnCheckPointOnVector()
        {
            for (int i = 0; i < ServerList.Count; i++)
            {
                GameObject v = Instantiate(checkPoint, AllpartPos[i], Quaternion.identity, GameObject.Find("SliderBackground").transform);
                print("PART VALUE ON PREFAB > " + ServerList[i].ToString());
                v.gameObject.name = ServerList[i].ToString();
                v.GetComponent<PointFinder>().ValueTxt.text = ServerList[i].ToString();
            }
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, so the children still exist and are
        /// counted for the rest of this call.
        /// </summary>
        public void DestroyCheckPoint()
        {
            foreach (Transform item in GameObject.Find("SliderBackground").transform.transform)
            {
                Destroy(item.gameObject);
            }
        }

        /// <summary>
        /// Writes the stake only to the current variant's label; raise rummy shows nothing here.
        /// PlayNow later copies whichever label matches the variant into the popup.
        /// </summary>
        public void SetvalueOfRs(float Value)
        {
            print("♥♦♣♠");
            if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
            {
                PointValue.text = Value.ToString();
            }
            else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY)
            {
                EntryFeeValueDeal.text = Value.ToString();
            }
            else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
            {
                EntryFeePoolValue.text = Value.ToString();
            }
            else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
            {

            }
        }

        public void SetRaiseRummyValue(float min, float max, float IncValue)
        {
            StarPointValue.text = "";
            MaxPointValue.text = "";
            IncreaseValue.text = "";
        }

        /// <summary>
        /// Shows the given variant's panel and hides the other three by scale, then shows the table
        /// chooser in every case. Scaling to zero leaves the panels active, so GameObject.Find,
        /// which only returns active objects, can still reach them and their children.
        /// </summary>
        public void SelectedGameMode(TypeOfRummy typeOfRummy)
        {
            if (typeOfRummy == TypeOfRummy.POINTS_RUMMY)
            {
                print("<Color=red> ♥ POINTS_RUMMY ♥ </Color>");
                SelectGameTypePoint.transform.localScale = Vector3.one;

                SelectGameTypeDeal.transform.localScale = Vector3.zero;
                SelectGameTypePool.transform.localScale = Vector3.zero;
                SelectGameTypeRaise.transform.localScale = Vector3.zero;

            }
            else if (typeOfRummy == TypeOfRummy.DEALS_RUMMY)
            {
                print("<Color=red> ♥ DEALS_RUMMY ♥ </Color>");
                SelectGameTypePoint.transform.localScale = Vector3.zero;

                SelectGameTypeDeal.transform.localScale = Vector3.one;
                SelectGameTypePool.transform.localScale = Vector3.zero;
                SelectGameTypeRaise.transform.localScale = Vector3.zero;
            }
            else if (typeOfRummy == TypeOfRummy.POOL_RUMMY)
            {
                print("<Color=red> ♥ POOL_RUMMY ♥ </Color>");
                SelectGameTypePoint.transform.localScale = Vector3.zero;

                SelectGameTypeDeal.transform.localScale = Vector3.zero;
                SelectGameTypePool.transform.localScale = Vector3.one;
                SelectGameTypeRaise.transform.localScale = Vector3.zero;
            }
            else if (typeOfRummy == TypeOfRummy.RAISE_RUMMY)
            {
                print("<Color=red> ♥ RAISE_RUMMY ♥ </Color>");
                SelectGameTypePoint.transform.localScale = Vector3.zero;

                SelectGameTypeDeal.transform.localScale = Vector3.zero;
                SelectGameTypePool.transform.localScale = Vector3.zero;
                SelectGameTypeRaise.transform.localScale = Vector3.one;
            }
            DashBoard.Inst.ChooseTableBg.transform.localScale = Vector3.one;
        }
        /// <summary>
        /// Highlights the chosen player-count button and asks the server for matching tables.
        /// SelectPlayerNumber 1, 2 and 3 stand for 2, 4 and 6 players. Points rummy sends GPTC and
        /// pool rummy GPTCL, with "cash" in both cash and play-with-friend modes and "practice" in
        /// practice mode. Highlighting covers points, raise and pool; deals uses
        /// PlayerSelectionOfDeals.
        /// </summary>
        public void NumberOfPlayerSelection(int SelectPlayerNumber)
        {
            if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
            {
                for (int i = 0; i < PlayerSelectionBtnList.Count; i++)
                {
                    // Button index is SelectPlayerNumber - 1, so choice 2 (index 1) highlights the
                    // 4-player button.
                    if (SelectPlayerNumber - 1 == i)
                    {
                        PlayerSelectionBg.transform.GetChild(i).transform.GetComponent<Image>().sprite = SelecteSp;
                    }
                    else
                    {
                        PlayerSelectionBg.transform.GetChild(i).transform.GetComponent<Image>().sprite = UnSelected;
                    }
                }
            }
            else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
            {
                for (int i = 0; i < PlayerSelectionRaisebtnList.Count; i++)
                {
                    if (SelectPlayerNumber - 1 == i)
                    {
                        PlayerSelectionRaise.transform.GetChild(i).transform.GetComponent<Image>().sprite = SelecteSp;
                    }
                    else
                    {
                        PlayerSelectionRaise.transform.GetChild(i).transform.GetComponent<Image>().sprite = UnSelected;
                    }
                }

            }
            else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
            {
                for (int i = 0; i < PlayerSelectPoolbtnList.Count; i++)
                {
                    if (SelectPlayerNumber - 1 == i)
                    {
                        PlayerSelectionPoolBg.transform.GetChild(i).transform.GetComponent<Image>().sprite = SelecteSp;
                    }
                    else
                    {
                        PlayerSelectionPoolBg.transform.GetChild(i).transform.GetComponent<Image>().sprite = UnSelected;
                    }
                }
            }

            // Values other than 1, 2 or 3 only clear every highlight; no request is sent and
            // SelectedPlayerInGameInfo keeps its old value.
            if (SelectPlayerNumber.Equals(1))
            {
                print("<Color><b>♦♦ Selected NumberOfPlayerSelection ♦♦</b></Color>" + 2.ToString());
                if (GlobalClass.Inst.gameMode == GameMode.CASH || GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                {

                    if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTC("cash", 2));
                    }
                    if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTCL("cash", 2));
                    }
                    if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY)
                    {
                    }
                    if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
                    {
                    }

                    // Only cash and play-with-friend record the count, and only those modes open
                    // the popup that shows it.
                    SelectedPlayerInGameInfo = 2;
                }
                else if (GlobalClass.Inst.gameMode == GameMode.PRACTICE)
                {
                    if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTC("practice", 2));
                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTCL("practice", 2));
                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY)
                    {

                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
                    {

                    }
                }
            }
            else if (SelectPlayerNumber.Equals(2))
            {
                print("<Color><b>♦♦ Selected NumberOfPlayerSelection ♦♦</b></Color>" + 4.ToString());
                if (GlobalClass.Inst.gameMode == GameMode.CASH || GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                {


                    if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTC("cash", 4));
                    }

                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTCL("cash", 4));
                    }

                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY)
                    {
                    }

                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
                    {
                    }

                    SelectedPlayerInGameInfo = 4;
                }
                else if (GlobalClass.Inst.gameMode == GameMode.PRACTICE)
                {
                    if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTC("practice", 4));
                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTCL("practice", 4));
                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY)
                    {

                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
                    {

                    }

                }
            }
            else if (SelectPlayerNumber.Equals(3))
            {
                print("<Color><b>♦♦ Selected NumberOfPlayerSelection ♦♦</b></Color>" + 6.ToString());
                if (GlobalClass.Inst.gameMode == GameMode.CASH || GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                {
                    if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTC("cash", 6));
                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTCL("cash", 6));
                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY)
                    {
                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
                    {
                    }

                    SelectedPlayerInGameInfo = 6;
                }
                else if (GlobalClass.Inst.gameMode == GameMode.PRACTICE)
                {
                    if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTC("practice", 6));
                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.GPTCL("practice", 6));
                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY)
                    {

                    }
                    else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Highlights the chosen deals button (1, 2 or 3, logged as 2, 4 or 6); it sends nothing
        /// and stores no state that PlayNow reads.
        /// </summary>
        public void PlayerSelectionOfDeals(int SelectDeal)
        {
            for (int i = 0; i < PlayerSelectionDealsBtnList.Count; i++)
            {
                if (SelectDeal - 1 == i)
                {
                    PlayerSelectionDeals.transform.GetChild(i).transform.GetComponent<Image>().sprite = SelecteSp;
                }
                else
                {
                    PlayerSelectionDeals.transform.GetChild(i).transform.GetComponent<Image>().sprite = UnSelected;
                }
            }



            if (SelectDeal.Equals(1))
            {
                print("<Color><b>♦♦ Selected PlayerSelectionOfDeals ♦♦</b></Color>" + 2.ToString() + "Deals");
            }
            else if (SelectDeal.Equals(2))
            {
                print("<Color><b>♦♦ Selected PlayerSelectionOfDeals ♦♦</b></Color>" + 4.ToString() + "Deals");
            }
            else if (SelectDeal.Equals(3))
            {
                print("<Color><b>♦♦ Selected PlayerSelectionOfDeals ♦♦</b></Color>" + 6.ToString() + "Deals");
            }
        }

        /// <summary>
        /// Highlights the pool-size button and maps choice 1 to pool 101 and 2 to 201; other values
        /// clear every highlight and leave _poolId unchanged.
        /// </summary>
        public void PlayerSelectionOfPool(int SelectPool)
        {
            for (int i = 0; i < SelectPoolbtnList.Count; i++)
            {
                if (SelectPool - 1 == i)
                {
                    SelectGameTypePoolBg.transform.GetChild(i).transform.GetComponent<Image>().sprite = SelecteSp;
                }
                else
                {
                    SelectGameTypePoolBg.transform.GetChild(i).transform.GetComponent<Image>().sprite = UnSelected;
                }
            }

            if (SelectPool.Equals(1))
            {
                print("<Color><b>♦♦ Selected PlayerSelectionOfDeals ♦♦</b></Color>" + 101.ToString() + "Pool");
                _poolId = 101;
            }
            else if (SelectPool.Equals(2))
            {
                print("<Color><b>♦♦ Selected PlayerSelectionOfDeals ♦♦</b></Color>" + 201.ToString() + "Pool");
                _poolId = 201;
            }

        }
        /// <summary>
        /// Shows the chosen table's indicator and hides the rest, then sets themeName: 1 gives red,
        /// 2 gives cyan, and any other value hides every indicator without changing the theme.
        /// </summary>
        public void ChooseTable(int selectTabel)
        {
            for (int i = 0; i < ChooseTableBtnList.Count; i++)
            {
                if (selectTabel - 1 == i)
                {
                    ChooseTableContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    ChooseTableContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }

            if (selectTabel.Equals(1))
            {
                print("<Color=red><b> red theme selected </b></Color>");
                themeName = "red";
            }
            else if (selectTabel.Equals(2))
            {
                print("<Color=cyan><b> cyan theme selected </b></Color>");
                themeName = "cyan";
            }
        }

        /// <summary>
        /// Starts joining with the current selection. Cash and play-with-friend open the
        /// confirmation popup, fill it from the matching labels and start a one-second countdown.
        /// Practice skips the popup and sends FTAJ for points, or FTAJPM with the pool id for pool,
        /// straight away.
        /// </summary>
        public void PlayNow()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            if (GlobalClass.Inst.gameMode.Equals(GameMode.CASH) || GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND))
            {
                #region Popup_GameInformation.
                GameInformationPopUp.transform.localScale = Vector3.one;
                _totalTimer = 10;
                // First tick after 0.1 s, then every second. The popup already shows 10 and the
                // first tick shows 10 again before decrementing, so the request goes out on the
                // eleventh tick, about 10.1 s after opening.
                InvokeRepeating("GameInfoSetTimer", 0.1f, 1);
                GameObject.Find("MaxPlayerValueGameInfo").GetComponent<Text>().text = SelectedPlayerInGameInfo.ToString();
                GameinfoTimertxt.text = "You have " + _totalTimer.ToString() + " second(s) to confirm";
                if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
                {
                    GameObject.Find("NameValue").GetComponent<Text>().text = "Points Rummy";
                    GameObject.Find("PointvalueGameInfo").GetComponent<Text>().text = PointValue.text;
                }
                else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY)
                {
                    GameObject.Find("NameValue").GetComponent<Text>().text = "Deal Rummy";
                    GameObject.Find("PointvalueGameInfo").GetComponent<Text>().text = EntryFeeValueDeal.text;
                }
                else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
                {
                    GameObject.Find("NameValue").GetComponent<Text>().text = "Pool Rummy - " + _poolId.ToString();
                    GameObject.Find("PointvalueGameInfo").GetComponent<Text>().text = EntryFeePoolValue.text;
                }
                else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
                {
                    GameObject.Find("NameValue").GetComponent<Text>().text = "Raise Rummy";
                    GameObject.Find("PointvalueGameInfo").GetComponent<Text>().text = PointValue.text;
                }

                #endregion
            }

            else if (GlobalClass.Inst.gameMode.Equals(GameMode.PRACTICE))
            {
                if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
                {
                    print("<Color><b> ❤️❗️POINTS_RUMMY FTAJ ❤️❗️</b></Color>");
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.FTAJ(themeName, _catid));
                }
                else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY)
                {
                    print("<Color><b> !❤️DEALS_RUMMY FTAJ !❤️</b></Color>");
                }
                else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
                {
                    print("<Color><b> ❤️! POOL_RUMMY FTAJ !❤️</b></Color>" + _catid);
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.FTAJPM(themeName, _poolId, _catid));
                }
                else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
                {
                    print("<Color><b> ❤️! RAISE_RUMMY FTAJ ❤️❗️</b></Color>");
                }

            }
            else if (GlobalClass.Inst.gameMode.Equals(GameMode.PLAYWITHFRIEND))
            {
            }
            else if (GlobalClass.Inst.gameMode.Equals(GameMode.TOURNAMENTS))
            {
            }
        }

        /// <summary>
        /// Countdown tick: while time remains it shows and decrements the seconds; at exactly 0 it
        /// sends the same request as GameInfoPlayNowBtn and stops repeating. Points rummy sends CPT
        /// with "Classic" in play-with-friend mode and FTAJC otherwise; pool rummy sends CPT with
        /// "Pool" and the pool id only in play-with-friend mode; other cases send nothing.
        /// </summary>
        internal void GameInfoSetTimer()
        {
            // _totalTimer starts at a whole number and only drops by 1, so it reaches 0 exactly
            // and the equality test below fires.
            if (_totalTimer > 0)
            {
                GameinfoTimertxt.text = "You have " + _totalTimer.ToString() + " second(s) to confirm";
                _totalTimer--;
            }
            else if (_totalTimer == 0)
            {

                if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
                {
                    if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.CPT("Classic", _catid, themeName, ""));
                    }
                    else
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.FTAJC(themeName, _catid));
                    }
                }
                else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY)
                {
                    if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                    {
                    }
                }
                else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
                {
                    if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                    {
                        SocketHendler.Inst.SendData(SocketEventManager.Inst.CPT("Pool", _catid, themeName, _poolId.ToString()));
                    }
                }
                else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
                {
                    if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                    {
                    }
                }

                // Cancelling after the send makes the automatic request go out once per countdown.
                CancelInvoke("GameInfoSetTimer");
            }
        }
        /// <summary>
        /// Sends the popup's request at once instead of waiting for the countdown; the branches
        /// match GameInfoSetTimer's.
        /// </summary>
        public void GameInfoPlayNowBtn()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            // Cancelled first, so a later tick cannot send a second request.
            CancelInvoke("GameInfoSetTimer");
            #region FTAJ.FindTableAndJoin.
            if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POINTS_RUMMY)
            {
                if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                {
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.CPT("Classic", _catid, themeName, ""));
                }
                else
                {
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.FTAJC(themeName, _catid));
                }
            }
            else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.DEALS_RUMMY)
            {
                if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                {
                }
            }
            else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.POOL_RUMMY)
            {
                if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                {
                    SocketHendler.Inst.SendData(SocketEventManager.Inst.CPT("Pool", _catid, themeName, _poolId.ToString()));
                }
            }
            else if (GlobalClass.Inst.typeOfRummy == TypeOfRummy.RAISE_RUMMY)
            {
                if (GlobalClass.Inst.gameMode == GameMode.PLAYWITHFRIEND)
                {
                }
            }

            #endregion

        }

        /// <summary>
        /// Hides the popup and stops the countdown without sending anything; PlayNow resets
        /// _totalTimer when it reopens the popup.
        /// </summary>
        public void GameInfoCancelBtn()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            CancelInvoke("GameInfoSetTimer");
            GameInformationPopUp.transform.localScale = Vector3.zero;
        }
    }
}
