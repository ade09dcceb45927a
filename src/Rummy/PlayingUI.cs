/*
 * Runs the in-game rummy table screen: the header that changes layout with the rummy type, the
 * action buttons, the discarded-card panel and timed alert messages. Other scripts reach it
 * through the static Inst that Awake sets. Elements are shown and hidden by setting localScale to
 * one or zero, not by activating or deactivating them. Shown buttons are moved under BtnHandler
 * and hidden ones back under btnMainParent. Start records where the discarded-card button rests,
 * and the open, close and click code for that panel all depend on that position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Rummy
{
    public class PlayingUI : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake. If more than one instance wakes, the last one to do so wins, and the
        /// field is null until the first Awake has run.
        /// </summary>
        public static PlayingUI Inst;

        [Header ("Color Prediction")]
        public Text timerStartText;

        [Header ("Button Tab")]
        public GameObject GroupBtn;

        public GameObject DeclareLable;
        public GameObject DiscardBtn;
        public GameObject FinishBtn;
        public GameObject DropBtn;
        public GameObject CardDisableBg;
        public GameObject DropViewBg;
        public GameObject DiscardedCardBg;
        public GameObject ShortBtn;
        public GameObject DiscardedCardBtn;

        /// <summary>
        /// Buttons that are shown get reparented here. Because their sibling order under this
        /// object follows the reparent order, the Show methods below manage that order on purpose.
        /// </summary>
        public GameObject BtnHandler;
        /// <summary>
        /// Hidden buttons are parked under this object. The same object is also used as a detour so
        /// that a button can be re-added to BtnHandler as its last child.
        /// </summary>
        public GameObject btnMainParent;
        /// <summary>
        /// Set once in Start from the discarded-card button's local position. The click handler
        /// treats an x at or below this value as "panel closed", and CloseDiscardedCardView moves
        /// the button back to it.
        /// </summary>
        internal Vector3 DiscardBtnStartPos;

        public GameObject YourScore;
        public GameObject AlertMsgBg;

        [Header ("GameHeader Tab")]
        public GameObject BetChips;

        public GameObject BackBtn;
        public GameObject SettingBtn;
        public GameObject UserAccount;
        public GameObject iconBg;
        public GameObject GameTypeHeader;
        public GameObject RummyTypeTxt;
        public GameObject HeaderDevider;
        public GameObject Cup;
        public GameObject TotalWinningUiForPull;

        public GameObject CloseDesk;
        public GameObject OpenDesk;
        public GameObject TableID;

        [Header ("ChangeHeaderObjects")]
        public GameObject PoolLine;

        public GameObject DeviderLine;
        public GameObject RaiseLine1;
        public GameObject RaiseLine2;

        public GameObject currentPointTxtObject;
        public GameObject currentPtBgObject;
        public GameObject currentPtValueObject;
        public GameObject nextPtBgObject;
        public GameObject nextPointTxtObject;
        public GameObject nextPtValueObject;
        public GameObject maxPointTxtObject;
        public GameObject maxPtBgObject;
        public GameObject maxPtValueObject;
        public Image GameModeText;

        /// <summary>
        /// Sets the singleton before any Start runs, so other scripts can call Inst from their own
        /// Start.
        /// </summary>
        private void Awake ()
        {
            Inst = this;

        }
        /// <summary>
        /// Copies the mode sprites from GameModeManager, then picks one of four header layouts from
        /// GlobalClass.Inst.typeOfRummy: pool or deals, raise, classic, and a fallback for every
        /// other type. Each branch sets the header width, the text and divider offsets, and the
        /// zero or one scales for the cup, chips, pool line and raise point objects. The whole body
        /// sits in a try, so the first exception is logged and every assignment after it is
        /// skipped, which leaves the header half rearranged.
        /// </summary>
        internal void ArrangeHeaderSize ()
        {
            try
            {
                GameModeText.sprite = GameModeManager.Inst.GameModeText;
                CloseDesk.GetComponent<Image> ().sprite = GameModeManager.Inst.CardBackImg;
                GameTypeHeader.GetComponent<Image> ().sprite = GameModeManager.Inst.Header;
                // When isFromUTS is true, the mode text keeps whatever scale it already has.
                // SetTableBetValue clears the flag before calling here, so on that path the text
                // is always reset to scale one.
                if (!GameModeManager.Inst.isFromUTS)
                {
                    GameModeText.transform.localScale = Vector3.one;
                }
                Settings.Inst.TableBG.GetComponent<Image> ().sprite = GameModeManager.Inst.Table;
                RectTransform GameTypeHeaderRectTransform;
                RectTransform TypeOfRummyTxtRectTransform;

                GameTypeHeaderRectTransform = GameTypeHeader.GetComponent<RectTransform> ();
                TypeOfRummyTxtRectTransform = RummyTypeTxt.GetComponent<RectTransform> ();
                if (GlobalClass.Inst.typeOfRummy.Equals (TypeOfRummy.POOL_RUMMY) || GlobalClass.Inst.typeOfRummy.Equals (TypeOfRummy.DEALS_RUMMY))
                {
                    RectTransform cupRectTransform = Cup.GetComponent<RectTransform> ();
                    RectTransform verticleRectTransform = GameTypeHeaderRectTransform;
                    RectTransform TypeOfRummyTxtRectTransform_1= RummyTypeTxt.GetComponent<RectTransform> ();
                    // Only the width is chosen here. The second component passed in is the rect's
                    // current height, so the header's vertical size is meant to stay as it is.
                    verticleRectTransform.sizeDelta = new Vector2 (470f, verticleRectTransform.rect.height);
                    HeaderDevider.GetComponent<RectTransform> ().localScale = Vector3.one;
                    cupRectTransform.localScale = Vector3.one;
                    TotalWinningUiForPull.GetComponent<RectTransform> ().localScale = Vector3.one;
                    HeaderDevider.transform.localPosition = new Vector3 (-25.0f, HeaderDevider.transform.localPosition.y, 0);
                    // The x offset is fixed for this layout, while y is taken from the current
                    // localPosition so that the vertical placement carries over.
                    iconBg.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-127.5f, iconBg.transform.localPosition.y, 0);
                    BetChips.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-95.5f, BetChips.transform.localPosition.y, 0);
                    TypeOfRummyTxtRectTransform_1.sizeDelta = new Vector2 (105.0f, TypeOfRummyTxtRectTransform_1.rect.height);
                    RummyTypeTxt.transform.localPosition = new Vector3 (34.3f, RummyTypeTxt.transform.localPosition.y, 0);
                    PoolLine.transform.localScale = Vector3.one;
                    DeviderLine.transform.localPosition = new Vector3 (93.6f, DeviderLine.transform.localPosition.y, 0);



                    iconBg.GetComponent<RectTransform> ().localScale = Vector3.one;
                    BetChips.GetComponent<RectTransform> ().localScale = Vector3.one;

                    // Hides the raise-only objects (both raise lines and the current, next and max
                    // point groups) that the raise branch may have shown on an earlier call.
                    RaiseLine1.transform.localScale = Vector3.zero;
                    RaiseLine2.transform.localScale = Vector3.zero;
                    currentPointTxtObject.transform.localScale = Vector3.zero;
                    currentPtBgObject.transform.localScale = Vector3.zero;
                    currentPtValueObject.transform.localScale = Vector3.zero;
                    nextPtBgObject.transform.localScale = Vector3.zero;
                    nextPointTxtObject.transform.localScale = Vector3.zero;
                    nextPtValueObject.transform.localScale = Vector3.zero;
                    maxPointTxtObject.transform.localScale = Vector3.zero;
                    maxPtBgObject.transform.localScale = Vector3.zero;
                    maxPtValueObject.transform.localScale = Vector3.zero;
                }
                else if (GlobalClass.Inst.typeOfRummy.Equals (TypeOfRummy.RAISE_RUMMY))
                {
                    // Raise layout. This is the widest header at 596. The pool cup, chips icon,
                    // bet amount and prize are hidden, both raise lines and all nine point objects
                    // are shown, and the three point labels are filled from the table info.
                    RectTransform verticleRectTransform = GameTypeHeaderRectTransform;
                    RectTransform TypeOfRummyTxtRectTransform1 = RummyTypeTxt.GetComponent<RectTransform> ();
                    verticleRectTransform.sizeDelta = new Vector2 (596.0f, verticleRectTransform.rect.height);
                    TypeOfRummyTxtRectTransform1.sizeDelta = new Vector2 (44.0f, TypeOfRummyTxtRectTransform1.rect.height);
                    RummyTypeTxt.transform.localPosition = new Vector3 (-66.94f, RummyTypeTxt.transform.localPosition.y, 0);
                    HeaderDevider.GetComponent<RectTransform> ().localScale = Vector3.one;
                    HeaderDevider.transform.localPosition = new Vector3 (-49.2f, HeaderDevider.transform.localPosition.y, 0);
                    // Raise values come from GameManager.Inst._tableInfo and are written with
                    // plain ToString. For example, a BootValue of 10 shows as "10".
                    currentPtValueObject.GetComponent<Text> ().text = GameManager.Inst._tableInfo.BootValue.ToString ();
                    nextPtValueObject.GetComponent<Text> ().text = GameManager.Inst._tableInfo.RaiseNextValue.ToString ();
                    maxPtValueObject.GetComponent<Text> ().text = GameManager.Inst._tableInfo.RaiseMaxValue.ToString ();

                    PoolLine.transform.localScale = Vector3.zero;
                    RaiseLine1.transform.localScale = Vector3.one;
                    RaiseLine2.transform.localScale = Vector3.one;
                    DeviderLine.transform.localPosition = new Vector3 (79.4f, DeviderLine.transform.localPosition.y, 0);
                    Cup.GetComponent<RectTransform> ().localScale = Vector3.zero;
                    iconBg.GetComponent<RectTransform> ().localScale = Vector3.zero;
                    BetChips.GetComponent<RectTransform> ().localScale = Vector3.zero;
                    TotalWinningUiForPull.GetComponent<RectTransform> ().localScale = Vector3.zero;

                    currentPointTxtObject.transform.localScale = Vector3.one;
                    currentPtBgObject.transform.localScale = Vector3.one;
                    currentPtValueObject.transform.localScale = Vector3.one;
                    nextPtBgObject.transform.localScale = Vector3.one;
                    nextPointTxtObject.transform.localScale = Vector3.one;
                    nextPtValueObject.transform.localScale = Vector3.one;
                    maxPointTxtObject.transform.localScale = Vector3.one;
                    maxPtBgObject.transform.localScale = Vector3.one;
                    maxPtValueObject.transform.localScale = Vector3.one;
                }
                else if (GlobalClass.Inst.typeOfRummy.Equals (TypeOfRummy.CLASSIC))
                {
                    // Classic layout. It uses the same show and hide pattern as pool and deals,
                    // but with a 463 wide header and slightly smaller divider and text offsets.
                    Debug.Log ("Set Header For Classic Mode");
                    RectTransform cupRectTransform = Cup.GetComponent<RectTransform> ();

                    RectTransform innerRectTransform = GameTypeHeaderRectTransform;
                    RectTransform TypeOfRummyTxtRectTransform2 = RummyTypeTxt.GetComponent<RectTransform> ();
                    innerRectTransform.sizeDelta = new Vector2 (463f, innerRectTransform.rect.height);

                    HeaderDevider.GetComponent<RectTransform> ().localScale = Vector3.one;
                    cupRectTransform.localScale = Vector3.one;
                    TotalWinningUiForPull.GetComponent<RectTransform> ().localScale = Vector3.one;
                    HeaderDevider.transform.localPosition = new Vector3 (-21.5f, HeaderDevider.transform.localPosition.y, 0);
                    iconBg.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-127.5f, iconBg.transform.localPosition.y, 0);
                    BetChips.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-95.5f, BetChips.transform.localPosition.y, 0);
                    TypeOfRummyTxtRectTransform2.sizeDelta = new Vector2 (96.0f, TypeOfRummyTxtRectTransform2.rect.height);
                    RummyTypeTxt.transform.localPosition = new Vector3 (33.1f, RummyTypeTxt.transform.localPosition.y, 0);
                    PoolLine.transform.localScale = Vector3.one;
                    DeviderLine.transform.localPosition = new Vector3 (88.2f, DeviderLine.transform.localPosition.y, 0);


                    iconBg.GetComponent<RectTransform> ().localScale = Vector3.one;
                    BetChips.GetComponent<RectTransform> ().localScale = Vector3.one;

                    RaiseLine1.transform.localScale = Vector3.zero;
                    RaiseLine2.transform.localScale = Vector3.zero;
                    currentPointTxtObject.transform.localScale = Vector3.zero;
                    currentPtBgObject.transform.localScale = Vector3.zero;
                    currentPtValueObject.transform.localScale = Vector3.zero;
                    nextPtBgObject.transform.localScale = Vector3.zero;
                    nextPointTxtObject.transform.localScale = Vector3.zero;
                    nextPtValueObject.transform.localScale = Vector3.zero;
                    maxPointTxtObject.transform.localScale = Vector3.zero;
                    maxPtBgObject.transform.localScale = Vector3.zero;
                    maxPtValueObject.transform.localScale = Vector3.zero;
                }

                else
                {
                    // Fallback for any rummy type not matched above. The cup and prize are hidden,
                    // while the chips icon and bet amount stay visible at offsets closer to the
                    // centre. HeaderDevider's scale is not set in this branch, so it keeps
                    // whatever an earlier layout call or HidePullHeader left.
                    RectTransform innerRectTransform = GameTypeHeaderRectTransform;
                    RectTransform TypeOfRummyTxtRectTransform1 = RummyTypeTxt.GetComponent<RectTransform> ();
                    innerRectTransform.sizeDelta = new Vector2 (444.3718f, innerRectTransform.rect.height);
                    Cup.GetComponent<RectTransform> ().localScale = Vector3.zero;
                    TotalWinningUiForPull.GetComponent<RectTransform> ().localScale = Vector3.zero;
                    Debug.Log ("Set Header for Points Rummy::" + iconBg.transform.localPosition.x.ToString ());
                    HeaderDevider.transform.localPosition = new Vector3 (-16.27f, HeaderDevider.transform.localPosition.y, 0);
                    iconBg.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-59.399f, iconBg.transform.localPosition.y, 0);
                    BetChips.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-28.36f, BetChips.transform.localPosition.y, 0);
                    iconBg.GetComponent<RectTransform> ().localScale = Vector3.one;
                    BetChips.GetComponent<RectTransform> ().localScale = Vector3.one;
                    TypeOfRummyTxtRectTransform1.sizeDelta = new Vector2 (152.1004f, TypeOfRummyTxtRectTransform1.rect.height);
                    RummyTypeTxt.transform.localPosition = new Vector3 (67.61001f, RummyTypeTxt.transform.localPosition.y, 0);
                    PoolLine.transform.localScale = Vector3.zero;
                    DeviderLine.transform.localPosition = new Vector3 (147.65f, DeviderLine.transform.localPosition.y, 0);

                    RaiseLine1.transform.localScale = Vector3.zero;
                    RaiseLine2.transform.localScale = Vector3.zero;
                    currentPointTxtObject.transform.localScale = Vector3.zero;
                    currentPtBgObject.transform.localScale = Vector3.zero;
                    currentPtValueObject.transform.localScale = Vector3.zero;
                    nextPtBgObject.transform.localScale = Vector3.zero;
                    nextPointTxtObject.transform.localScale = Vector3.zero;
                    nextPtValueObject.transform.localScale = Vector3.zero;
                    maxPointTxtObject.transform.localScale = Vector3.zero;
                    maxPtBgObject.transform.localScale = Vector3.zero;
                    maxPtValueObject.transform.localScale = Vector3.zero;
                }
            }
            catch (Exception e)
            {
                Debug.LogError ("Header Size Error>>>>" + e.ToString ());
            }

        }

        /// <summary>
        /// Hides the divider, cup and prize as a group. A later ArrangeHeaderSize call sets them
        /// again according to the branch it takes.
        /// </summary>
        internal void HidePullHeader ()
        {
            HeaderDevider.GetComponent<RectTransform> ().localScale = Vector3.zero;
            Cup.GetComponent<RectTransform> ().localScale = Vector3.zero;
            TotalWinningUiForPull.GetComponent<RectTransform> ().localScale = Vector3.zero;
        }
        /// <summary>
        /// Both branches set the same "ic_rs" sprite and hide the account panel; only the order of
        /// the two steps differs. List.Find yields null when no sprite has that name, and that null
        /// is then assigned as the sprite. A missing "chipsIcon" child makes transform.Find return
        /// null and throws at GetComponent.
        /// </summary>
        internal void SetHeaderChipsIcon (bool isCashMode)
        {
            if (isCashMode)
            {
                ShowAccountInfo (Vector3.zero);
                iconBg.transform.Find ("chipsIcon").GetComponent<Image> ().sprite = GameModeManager.Inst._Sprits.Find (x => x.name == "ic_rs");
            }
            else
            {
                iconBg.transform.Find ("chipsIcon").GetComponent<Image> ().sprite = GameModeManager.Inst._Sprits.Find (x => x.name == "ic_rs");
                ShowAccountInfo (Vector3.zero);
            }
        }
        /// <summary>
        /// A scale of one shows the account panel and zero hides it. Any other vector stretches the
        /// panel.
        /// </summary>
        internal void ShowAccountInfo (Vector3 scale)
        {
            UserAccount.GetComponent<RectTransform> ().localScale = scale;
        }
        /// <summary>
        /// Looks up BalanceInfo/totalBalance by child path on every call and writes the player's
        /// userCash, passed through GameManager.Inst.GetFormatedValue.
        /// </summary>
        internal void SetUserAccountBalanceInfo (Player _playerData)
        {
            UserAccount.transform.Find ("BalanceInfo").gameObject.transform.Find ("totalBalance").GetComponent<Text> ().text = GameManager.Inst.GetFormatedValue (_playerData._playerDetails.userCash);
        }
        /// <summary>
        /// Runs after every Awake and before the first frame, so the recorded position is the one
        /// laid out in the scene, not a shifted one.
        /// </summary>
        void Start ()
        {
            DiscardBtnStartPos = DiscardedCardBtn.GetComponent<RectTransform> ().localPosition;
        }

        /// <summary>
        /// Writes the bet amount, the table name and the table id as "#" plus TableId (for example,
        /// an id of 1234 gives "#1234"). For pool rummy it also writes the prize; for other types
        /// the prize label keeps its old text. It then clears isFromUTS and rebuilds the header
        /// layout.
        /// </summary>
        internal void SetTableBetValue (double chips, string tableName)
        {
            BetChips.GetComponent<Text> ().text = chips.ToString ();
            RummyTypeTxt.GetComponent<Text> ().text = tableName;
            TableID.GetComponent<Text> ().text = "#" + GameManager.Inst._tableInfo.TableId;
            if (GlobalClass.Inst.typeOfRummy.Equals (TypeOfRummy.POOL_RUMMY))
            {
                TotalWinningUiForPull.GetComponent<Text> ().text = GameManager.Inst._tableInfo._poolRummyPrizeValue.ToString ();
            }
            GameModeManager.Inst.isFromUTS = false;
            ArrangeHeaderSize ();
        }
        /// <summary>
        /// A positive x shows the group button. If the drop button is visible, it is hidden and
        /// moved out to btnMainParent, the group button is added to BtnHandler, and then drop is
        /// added back. This leaves drop after group in BtnHandler's child order.
        /// </summary>
        internal void ShowGroupBtn (Vector3 scale)
        {
            if (scale.x > 0)
            {
                if (DropBtn.GetComponent<RectTransform> ().localScale.x > 0)
                {
                    // Drop is scaled to zero before the reparent detour and restored afterwards,
                    // so it is not seen while it moves between parents.
                    DropBtn.GetComponent<RectTransform> ().localScale = Vector3.zero;
                    DropBtn.transform.SetParent (btnMainParent.transform);
                    GroupBtn.transform.SetParent (BtnHandler.transform);
                    DropBtn.transform.SetParent (BtnHandler.transform);
                    GroupBtn.GetComponent<RectTransform> ().localScale = scale;
                    DropBtn.GetComponent<RectTransform> ().localScale = scale;
                }
                else
                {
                    GroupBtn.transform.SetParent (BtnHandler.transform);
                    GroupBtn.GetComponent<RectTransform> ().localScale = scale;
                }
            }
            else
            {
                // When hiding, the button is only reparented here. The zero scale comes from the
                // assignment after the branch.
                GroupBtn.transform.SetParent (btnMainParent.transform);
            }
            // SetParent keeps world transforms by default and may therefore change localScale.
            // Setting the scale after every reparent makes the final value exactly the one passed
            // in.
            GroupBtn.GetComponent<RectTransform> ().localScale = scale;
        }

        internal void SetTimerText (string msg)
        {
            timerStartText.text = msg;
        }

        /// <summary>
        /// Exact Vector3.one first hides any alert, so the two banners never overlap. The text is
        /// rewritten even when hiding. With a user name of "P1" it reads "P1 finished. Group your
        /// cards and declare.", and ResetUiForNewRound's empty name yields " finished. ...".
        /// </summary>
        internal void ShowDeclareLable (Vector3 scale, string UserName)
        {
            if (scale == Vector3.one)
            {
                AlertMsgBg.GetComponent<RectTransform> ().localScale = Vector3.zero;
            }
            DeclareLable.GetComponent<RectTransform> ().localScale = scale;
            DeclareLable.transform.GetChild (0).GetComponent<Text> ().text = UserName + " finished. Group your cards and declare.";
        }

        /// <summary>
        /// Reparents first and scales last, for the same world-transform reason as ShowGroupBtn.
        /// </summary>
        internal void ShowDiscardBtn (Vector3 scale)
        {
            if (scale.x > 0)
            {
                DiscardBtn.transform.SetParent (BtnHandler.transform);
            }
            else
            {
                DiscardBtn.transform.SetParent (btnMainParent.transform);
            }
            DiscardBtn.GetComponent<RectTransform> ().localScale = scale;
        }
        /// <summary>
        /// Same show logic as ShowGroupBtn. When drop is visible, it is detoured through
        /// btnMainParent so that it is re-added after the short button in BtnHandler.
        /// </summary>
        internal void ShowShortBtn (Vector3 scale)
        {
            
            if (scale.x > 0)
            {
                if (DropBtn.GetComponent<RectTransform> ().localScale.x > 0)
                {
                    DropBtn.GetComponent<RectTransform> ().localScale = Vector3.zero;
                    DropBtn.transform.SetParent (btnMainParent.transform);
                    ShortBtn.transform.SetParent (BtnHandler.transform);
                    DropBtn.transform.SetParent (BtnHandler.transform);
                    ShortBtn.GetComponent<RectTransform> ().localScale = scale;
                    DropBtn.GetComponent<RectTransform> ().localScale = scale;
                }
                else
                {
                    ShortBtn.transform.SetParent (BtnHandler.transform);
                    ShortBtn.GetComponent<RectTransform> ().localScale = scale;
                }
            }
            else
            {
                ShortBtn.transform.SetParent (btnMainParent.transform);
            }
            ShortBtn.GetComponent<RectTransform> ().localScale = scale;
        }

        /// <summary>
        /// Follows the reparent-then-scale order of ShowDiscardBtn.
        /// </summary>
        internal void ShowFinishBtn (Vector3 scale)
        {
            if (scale.x > 0)
            {
                FinishBtn.transform.SetParent (BtnHandler.transform);
            }
            else
            {
                FinishBtn.transform.SetParent (btnMainParent.transform);
            }
            FinishBtn.GetComponent<RectTransform> ().localScale = scale;
        }

        /// <summary>
        /// Follows the reparent-then-scale order of ShowDiscardBtn. The group and short button
        /// methods call it indirectly through their drop detour.
        /// </summary>
        internal void ShowDropBtn (Vector3 scale)
        {
            if (scale.x > 0)
            {
                DropBtn.transform.SetParent (BtnHandler.transform);
            }
            else
            {
                DropBtn.transform.SetParent (btnMainParent.transform);
            }
            DropBtn.GetComponent<RectTransform> ().localScale = scale;
        }

        /// <summary>
        /// Hides discard, drop, finish and group. The short button stays visible only when
        /// GameManager allows sorting and the local user is not in the Drop, Watching, Declare or
        /// StandUp status. Drop is hidden before ShowShortBtn runs, so its drop-reorder branch is
        /// never taken here.
        /// </summary>
        internal void HideAllBtn ()
        {
            ShowDiscardBtn (Vector3.zero);
            ShowDropBtn (Vector3.zero);
            ShowFinishBtn (Vector3.zero);
            ShowGroupBtn (Vector3.zero);
            if (GameManager.Inst.canSortBtnVisible && PlayerController.Inst._userStatus != UserStatus.Drop && PlayerController.Inst._userStatus != UserStatus.Watching && PlayerController.Inst._userStatus != UserStatus.Declare && PlayerController.Inst._userStatus != UserStatus.StandUp)
            {
                ShowShortBtn (Vector3.one);
            }
            else
            {
                ShowShortBtn (Vector3.zero);
            }
        }
        /// <summary>
        /// Unlike HideAllBtn, this hides the short button as well, with no status check.
        /// </summary>
        internal void HideAllBtnForNewRound ()
        {
            ShowDiscardBtn (Vector3.zero);
            ShowDropBtn (Vector3.zero);
            ShowFinishBtn (Vector3.zero);
            ShowShortBtn (Vector3.zero);
            ShowGroupBtn (Vector3.zero);
        }

        /// <summary>
        /// The drop view and the card-blocking background always share one scale, so dropping also
        /// blocks card interaction.
        /// </summary>
        internal void ShowDropView (Vector3 scale)
        {
            DropViewBg.GetComponent<RectTransform> ().localScale = scale;
            CardDisableBg.GetComponent<RectTransform> ().localScale = scale;
        }

        /// <summary>
        /// Shows only the card-blocking layer. The drop view is left unchanged.
        /// </summary>
        internal void ShowCardDisableBg ()
        {
            Debug.LogError ("SitUserOnExistingTable::ShowCardDisableBg");
            CardDisableBg.GetComponent<RectTransform> ().localScale = Vector3.one;

        }
        /// <summary>
        /// Plays the click sound for every name, but only "BackBtn" does anything. In tutorial mode
        /// it stops this component's coroutines (including pending ShowAlertMsg waits), shows the
        /// preloader and sets GameManager's IsExitFromPlaying. In every other mode it opens the
        /// exit popup.
        /// </summary>
        public void OnClickBtnFrom (string btnName)
        {
            RummySoundManager.Inst.OnClickBtnSound ();
            switch (btnName)
            {
                case "BackBtn":
                    {
                        if (GameManager.Inst._gameMode.Equals (GameModeType.Tutorial))
                        {
                            StopAllCoroutines();
                            PreLoader.Inst.SetPreLoaderText("Please Wait..");
                            PreLoader.Inst.StartPreLoader ();
                            GameManager.Inst.IsExitFromPlaying = true;
                        }
                        else
                        {
                            PlayingPopUp.Inst.SetExitPopUp ();
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Plays the click sound for any name, then dispatches on the button name passed from the
        /// UI event.
        /// </summary>
        public void OnClickBtn (string btnName)
        {
            RummySoundManager.Inst.OnClickBtnSound ();
            switch (btnName)
            {
                case "Invite":
                    {
                        // Sends whatever SocketEventManager.Inst.GBL() builds through the socket
                        // handler. No local UI changes here.
                        SocketHendler.Inst.SendData (SocketEventManager.Inst.GBL ());
                    }
                    break;
                case "DiscardedCard":
                    {
                        // The panel is opened only if the button is at or left of its start x
                        // (panel closed) and the user is not standing up, dropped or watching. Any
                        // other click closes the panel. In tutorial mode a click that would open
                        // it does nothing. For example, with a start x of -300 and a panel 200
                        // wide, opening moves the button to -100, so the next click closes it.
                        if (DiscardedCardBtn.GetComponent<RectTransform> ().localPosition.x <= DiscardBtnStartPos.x && PlayerController.Inst._userStatus != UserStatus.StandUp && PlayerController.Inst._userStatus != UserStatus.Drop && PlayerController.Inst._userStatus != UserStatus.Watching)
                        {
                            if (!GameManager.Inst._gameMode.Equals (GameModeType.Tutorial))
                            {
                                OpenDiscardedCardView (Vector3.one);
                                // The view is opened first, and only then is the server asked for
                                // the discarded cards.
                                CardManager.Inst.RequestDiscardedCard ();
                            }
                        }
                        else
                        {
                            CloseDiscardedCardView(Vector3.zero);
                        }
                    }
                    break;
                   case "Settings":
                   {
                        // Delegates to Settings.Inst.OpenSettigs. Nothing else on this screen
                        // changes.
                        Settings.Inst.OpenSettigs ();
                   }
                   break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Swaps in the left-pointing sprite, scales the panel, and slides the button right by the
        /// panel's width so that it sits on the panel's edge. rect.width does not depend on the
        /// panel's scale, so the offset is the full width even when the panel was at scale zero
        /// before this call.
        /// </summary>
        private void OpenDiscardedCardView (Vector3 scale)
        {
            DiscardedCardBtn.GetComponent<Image> ().sprite = GameModeManager.Inst.GetPlayingSprite ("opencard_Left");
            DiscardedCardBg.transform.localScale = scale;
            DiscardedCardBtn.GetComponent<RectTransform> ().localPosition = new Vector3 (DiscardedCardBg.GetComponent<RectTransform> ().rect.width + DiscardBtnStartPos.x, DiscardBtnStartPos.y, DiscardBtnStartPos.z);

        }
        /// <summary>
        /// The inverse of OpenDiscardedCardView: the right-pointing sprite, the given scale
        /// (callers pass zero) and the exact position recorded in Start. This puts the button back
        /// at the x the click handler tests against.
        /// </summary>
        internal void CloseDiscardedCardView (Vector3 scale)
        {
            DiscardedCardBtn.GetComponent<Image> ().sprite = GameModeManager.Inst.GetPlayingSprite ("opencard_Right");
            DiscardedCardBg.transform.localScale = scale;
            DiscardedCardBtn.GetComponent<RectTransform> ().localPosition = DiscardBtnStartPos;

        }
        /// <summary>
        /// Re-enables Back and Settings, removes the drop overlay, hides all five buttons, clears
        /// the declare banner, closes the discarded panel and sets the score to "0". The total
        /// score is shown for CASH and PRACTICE and hidden for PLAYWITHFRIEND. Any other game mode
        /// leaves its current scale.
        /// </summary>
        internal void ResetUiForNewRound ()
        {
            EnablePlayingBtn (true);
            ShowDropView (Vector3.zero);
            HideAllBtnForNewRound ();
            Debug.LogError ("ShowDeclareLable::ResetUiForNewRound");
            ShowDeclareLable (Vector3.zero, "");
            CloseDiscardedCardView (Vector3.zero);
            YourScore.GetComponent<Text> ().text = "0";
            switch (GlobalClass.Inst.gameMode)
            {
                case GameMode.CASH:

                    ShowTotalScore (Vector3.one);
                    break;
                case GameMode.PLAYWITHFRIEND:
                    ShowTotalScore (Vector3.zero);
                    break;
                case GameMode.PRACTICE:
                    ShowTotalScore (Vector3.one);
                    break;
            }
        }

        internal void ShowFinishConfirmPopup ()
        {
            PlayingPopUp.Inst.SetFinishConfermPopUp ();
        }

        int padding = 30;
        int coinArea = 20;
        /// <summary>
        /// Adds up each character's advance in the alert text's font at that text's font size. For
        /// example, three characters with advances 10, 12 and 10 give 32. An empty message returns
        /// 0.
        /// </summary>
        private int CalculateLengthOfMessage (string message)
        {
            int totalLength;
            int size = 0;

            Font myFont = AlertMsgBg.transform.GetChild (0).GetComponent<Text> ().font;
            CharacterInfo characterInfo = new CharacterInfo ();

            char[] arr = message.ToCharArray ();

            foreach (char c in arr)
            {
                myFont.GetCharacterInfo (c, out characterInfo, AlertMsgBg.transform.GetChild (0).GetComponent<Text> ().fontSize);
                size += characterInfo.advance;
            }

            totalLength = size;
            return totalLength;
        }

        /// <summary>
        /// An iterator, so it only runs when started with StartCoroutine. It sets the text and
        /// shows the alert, then waits for waitTimeForClose seconds of scaled time. It hides the
        /// alert only if auto-disable is on, the text is not the watching-mode message, and every
        /// seat on the table is filled.
        /// </summary>
        internal IEnumerator ShowAlertMsg (string msg, float _width, float waitTimeForClose, bool isAutoDisable)
        {
            CalculateLengthOfMessage (msg);
            AlertMsgBg.transform.GetChild (0).GetComponent<Text> ().text = msg;
            AlertMsgBg.GetComponent<RectTransform> ().localScale = Vector3.one;
            yield return new WaitForSeconds (waitTimeForClose);
            // The text check reads the label when the wait ends, so if a newer call has replaced
            // the message in the meantime, it is the newer text that gets compared and cleared.
            if (isAutoDisable && AlertMsgBg.transform.GetChild (0).GetComponent<Text> ().text != "You are in watching mode." && GameManager.Inst.AvailablePlayer == GameManager.Inst.MaximumSeatOnTable)
            {
                AlertMsgBg.transform.GetChild (0).GetComponent<Text> ().text = "";
                AlertMsgBg.GetComponent<RectTransform> ().localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// Locks or unlocks only Back and Settings. The game action buttons are controlled through
        /// their scale instead.
        /// </summary>
        internal void EnablePlayingBtn (bool isEnable)
        {
            BackBtn.GetComponent<Button> ().interactable = isEnable;
            SettingBtn.GetComponent<Button> ().interactable = isEnable;
        }

        /// <summary>
        /// Scales YourScore's parent rather than the text itself, so the whole score container
        /// appears or disappears together.
        /// </summary>
        internal void ShowTotalScore (Vector3 scale)
        {
            YourScore.transform.parent.GetComponent<RectTransform> ().localScale = scale;
        }
        /// <summary>
        /// Stays empty until SetTimerInstructionBasedOnRummyType has run.
        /// </summary>
        internal string timerStartInstruction = "";

        /// <summary>
        /// Each listed rummy type currently gets the same wording. A type outside the list leaves
        /// the previous value, or the empty default, in place.
        /// </summary>
        internal void SetTimerInstructionBasedOnRummyType ()
        {
            switch (GlobalClass.Inst.typeOfRummy)
            {
                case TypeOfRummy.POINTS_RUMMY:
                case TypeOfRummy.DEALS_RUMMY:
                case TypeOfRummy.RAISE_RUMMY:
                    timerStartInstruction = "New Game begins in";
                    break;
                case TypeOfRummy.POOL_RUMMY:
                    timerStartInstruction = "New Game begins in";
                    break;
                case TypeOfRummy.CLASSIC:
                    timerStartInstruction = "New Game begins in";
                    break;
                default:
                    break;
            }
        }

    }
}
