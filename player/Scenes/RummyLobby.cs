// Stands in for the first scene of the rummy lobby bundle, "SplashScreen" (the scene the lobby's logout goes back to):
// the Rummy singletons and the lobby's screens, what the scene holds and the code does not create itself. The test
// sign-in form (TempAPiCall) is up, on GameModeManager's TempSignInScreen; every other screen starts hidden (by scale,
// as the code hides them) and the side menus wait at the dashboard's Right anchor. Input fields are wired to their
// handlers as the inspector wires them; objects the code finds by name are made under their screens so that a hidden
// screen hides them. The table scene "Rummy" is what the lobby loads to play and for the tutorial.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rummy;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
    /// <summary>
    /// Builds the lobby in a fixed order: the core singletons, the error popup, the preloader, the
    /// game-mode manager with the sign-in form, then the account, dashboard, screens and loose
    /// parts. The error popup has to come before BuildLobbyScreens, because that step finds
    /// "ErrorMessage" by name and reads the Canvas added here.
    /// </summary>
    static void BuildRummyLobby()
    {
        Add<Rummy.GameManager>();
        // The connection and the shared values are kept across scene loads: this scene's own copies are new objects.
        Add<ELDAVEXConfig>().gameObject.AddComponent<SocketHendler>();
        // LobbyOpen attaches each component to the open root object that has its type's name, so
        // every call here needs a root with that exact name in the scene.
        LobbyOpen<SocketEventReceiver>();
        LobbyOpen<SocketEventManager>();
        Add<GlobalClass>();
        // Sound on, as GameSettingsSound saves it on a first run.
        LobbyOpen<RummySoundManager>().SoundOnOffCheck = 1;
        LobbyOpen<Rummy.SignalManager>();
        LobbyOpen<ITLIONGC>();
        // The table menu: the help screen closes it.
        LobbyOpen<Settings>().GetComponent<RectTransform>().anchoredPosition = new Vector2(168f, 0f);

        // The error popup gets its own Canvas so that the sorting-order list built in
        // BuildLobbyScreens gets a canvas back from GetComponent<Canvas>.
        var error = LobbyOpen<ErrorMessage>();
        error.gameObject.AddComponent<Canvas>();
        // The button order is by index: OkBtn is entry 0 and CancelBtn is entry 1.
        error.Buttons = new List<GameObject> { LobbyAt(error, "OkBtn").gameObject, LobbyAt(error, "CancelBtn").gameObject };
        LobbyHide(error);
        // Only the Preloader child is hidden, not the PreLoader root. SplashPreLoader and
        // PreLoader_Text sit under that child, so the one scale-to-zero on it hides all three.
        var loader = LobbyOpen<PreLoader>();
        loader.Preloader = LobbyAt(loader, "Preloader").gameObject;
        loader.SplashPreLoader = LobbyAt(loader, "Preloader/SplashPreLoader").gameObject;
        loader.PreLoader_Text = LobbyAt(loader, "Preloader/PreLoader_Text").gameObject.AddComponent<Text>();
        LobbyHide(loader.Preloader);

        var modes = LobbyOpen<GameModeManager>();
        // Sprites go into _Sprits in this order, and each keeps the name given here, from
        // "RsValue" first to "ic_rs" last.
        foreach (var name in new[] { "RsValue", "tabs_active", "tabs_normal", "line_01", "line_02", "trophy_gold", "trophy_silver", "trophy_bronze", "ic_rs" })
            modes._Sprits.Add(new Sprite { name = name });
        modes.Preloader.Add(new Sprite { name = "preloader_00" });
        // The PointFinder prefab holds a child named ValueTxt with a Text on it. SetParent with
        // false keeps the child's local position instead of keeping its world position.
        var marker = StandIn.Scenes.Prefab("PointFinder");
        var markerText = new GameObject("ValueTxt").AddComponent<Text>();
        markerText.transform.SetParent(marker.transform, false);
        marker.AddComponent<PointFinder>().ValueTxt = markerText;
        modes.AllPrefabs.Add(marker);

        // The test sign-in form.
        var form = LobbyAt(modes, "TempSignInScreen").gameObject.AddComponent<TempAPiCall>();
        modes.TempSignInScreen = form.gameObject;
        // The URL is the signed-up socket URL with the API path added to its end.
        // CallbackTarget.Instance and its signUpData must be set before this runs, or this line
        // throws. The field is set by name through reflection, so a private field works too.
        LobbySet(form, "createGameURL", CallbackTarget.Instance.signUpData.socketURL + "/otherGamesApi/createGameRequest.php");
        // Options go in as given, so dropdown index 0 is "2", index 1 is "4" and index 2 is "6".
        // The same holds for the other three dropdowns.
        form.NoOfSpot = LobbyDropdown(form, "NoOfSpot", "2", "4", "6");
        form.GameMode = LobbyDropdown(form, "GameMode", "Point", "Pool", "Deal", "Raise", "Classic");
        form.GameSubType = LobbyDropdown(form, "GameSubType", "Stack");
        form.RaiseModeMin = LobbyDropdown(form, "RaiseModeMin", "0.05", "0.25", "1");
        // Each listener drops the chosen index, and the form's handler reads the dropdown itself.
        form.GameMode.onValueChanged.AddListener(_ => form.GameModeValueChange());
        form.RaiseModeMin.onValueChanged.AddListener(_ => form.RaiseMinValueChange());

        // BuildLobbyScreens must run after the error popup's Canvas exists, as explained above.
        BuildLobbyAccount();
        BuildLobbyDashBoard();
        BuildLobbyScreens();
        BuildLobbyLooseParts();
    }

    /// <summary>Sign-in, sign-up, mobile verification and reset password.</summary>
    static void BuildLobbyAccount()
    {
        // The sign-in screen opens on "SignInScreen", because LobbyPanel adds "Screen" to the type
        // name, and it starts hidden.
        var signIn = LobbyPanel<SignIn>();
        signIn.EnterEmailMobile = LobbyField(signIn, "EnterEmailMobile");
        signIn.EnterPassword = LobbyField(signIn, "SignInPassword/EnterPassword");
        signIn.ShowPasswordField = LobbyField(signIn, "SignInPassword/ShowPasswordField");
        signIn.DontShowMyPasswordField = LobbyField(signIn, "SignInPassword/DontShowMyPasswordField");
        // Of the two password fields, only the show field is visible at start.
        LobbyHide(signIn.DontShowMyPasswordField);
        LobbyFieldEvents(signIn.EnterEmailMobile, signIn.UpdateEmailId, signIn.UpdateEmailIdEnd);
        // Both password fields go to the same handlers, so typing in either one updates the same
        // password.
        foreach (var field in new[] { signIn.ShowPasswordField, signIn.DontShowMyPasswordField })
            LobbyFieldEvents(field, signIn.UpdatePassword, signIn.UpdatePasswordEnd);

        var signUp = LobbyPanel<SignUp>();
        signUp.EnterEmailAddress = LobbyField(signUp, "EnterEmailAddress");
        signUp.Password = LobbyField(signUp, "SignUpPassword/Password");
        signUp.ShowPasswordField = LobbyField(signUp, "SignUpPassword/SignUpShowPasswordField");
        signUp.DontShowMyPasswordField = LobbyField(signUp, "SignUpPassword/SignUpDontShowPasswordField");
        LobbyHide(signUp.DontShowMyPasswordField);
        LobbyField(signUp, "ReferCode");
        LobbyAt(signUp, "IhaveReferCode");
        LobbyHide(LobbyAt(signUp, "ToolTipsPopUp"));
        // A null typing handler means only the end of the edit is wired for the sign-up email.
        LobbyFieldEvents(signUp.EnterEmailAddress, null, signUp.OnUpdateEmailIdEnd);
        foreach (var field in new[] { signUp.ShowPasswordField, signUp.DontShowMyPasswordField })
            LobbyFieldEvents(field, signUp.UpdatePassword, signUp.UpdatePasswordEnd);

        var verify = LobbyPanel<MobileVerify>();
        // This loop only looks up each path and keeps no result. Only the four paths repeated in
        // the next loop get a Text component.
        foreach (var name in new[] { "VerifyMobileHeadertxt", "EnterMobileScreen/EnterMobiletxt", "EnterMobileScreen/receiveOtptxt", "EnterMobileScreen/VerifyMobileFootertxt",
            "EnterMobileScreen/SendOtpBtn", "EnterMobileScreen/SendOtpBtnForMobileVerify", "EnterOtpScreen/VerificationCodetxt", "EnterOtpScreen/EnterOtpFootertxt",
            "EnterOtpScreen/Submitbtn", "EnterOtpScreen/SubmitbtnMobileVerify", "EnterOtpScreen/ResendOTPbtn", "EnterOtpScreen/ResendOTPForgotPasswordbtn" })
            LobbyAt(verify, name);
        foreach (var name in new[] { "VerifyMobileHeadertxt", "EnterMobileScreen/EnterMobiletxt", "EnterMobileScreen/receiveOtptxt", "EnterOtpScreen/VerificationCodetxt" })
            LobbyAt(verify, name).gameObject.AddComponent<Text>();
        var mobile = LobbyField(verify, "EnterMobileScreen/EnterMobile");
        LobbyFieldEvents(mobile, verify.OnMobileNumberEnter, verify.OnMobileNumberEditEnd);
        verify.EnterOTP = LobbyField(verify, "EnterOtpScreen/EnterOTP");
        // Each change calls OnEnterOpt and then EnterAnOtp, in that order.
        verify.EnterOTP.onValueChanged.AddListener(_ => { verify.OnEnterOpt(); verify.EnterAnOtp(); });
        verify.EnterOTP.onEndEdit.AddListener(_ => verify.OnEnterOptEnd());
        verify.OTPParent = LobbyAt(verify, "EnterOtpScreen/OTPParent").gameObject;
        // This makes six digit boxes, Box0 to Box5, each with a Digit text set to "-" and an Error
        // child.
        for (int i = 0; i < 6; i++)
        {
            LobbyAt(verify.OTPParent.transform, "Box" + i + "/Digit").gameObject.AddComponent<Text>().text = "-";
            LobbyAt(verify.OTPParent.transform, "Box" + i + "/Error");
        }

        // The reset screen follows the same rule for each of its two passwords: the show field
        // stays visible and shares its handlers with the hidden field.
        var reset = LobbyPanel<ResetPassword>();
        reset.ShowPasswordField_Create = LobbyField(reset, "CreatePassword/ShowPasswordField_Create");
        reset.DontShowMyPasswordField_Create = LobbyField(reset, "CreatePassword/DontShowMyPasswordField_Create");
        reset.ShowPasswordField_Confirm = LobbyField(reset, "ConfirmPassword/ShowPasswordField_Confirm");
        reset.DontShowMyPasswordField_Confirm = LobbyField(reset, "ConfirmPassword/DontShowMyPasswordField_Confirm");
        LobbyHide(reset.DontShowMyPasswordField_Create);
        LobbyHide(reset.DontShowMyPasswordField_Confirm);
        foreach (var field in new[] { reset.ShowPasswordField_Create, reset.DontShowMyPasswordField_Create })
            LobbyFieldEvents(field, reset.UpdatePasswordCreate, reset.UpdatePasswordCreateEnd);
        foreach (var field in new[] { reset.ShowPasswordField_Confirm, reset.DontShowMyPasswordField_Confirm })
            LobbyFieldEvents(field, reset.UpdatePasswordConfirm, reset.UpdatePasswordConfirmEnd);
    }

    /// <summary>The dashboard, its side menu and notifications, and the table chooser.</summary>
    static void BuildLobbyDashBoard()
    {
        var dash = LobbyOpen<DashBoard>();
        dash.Center = LobbyAt(dash, "Center").gameObject;
        dash.Right = LobbyAt(dash, "Right").gameObject;
        // Right is moved 1280 units along x, the same offset the side menus get below.
        dash.Right.GetComponent<RectTransform>().anchoredPosition = new Vector2(1280f, 0f);
        dash.UserTxt = LobbyAt(dash, "UserTxt").gameObject.AddComponent<Text>();
        var main = LobbyOpen<MainDashBoard>();
        main.TwoPlayer = LobbyAt(main, "TwoPlayer").gameObject;
        main.FourPlayer = LobbyAt(main, "FourPlayer").gameObject;
        main.SixPlayer = LobbyAt(main, "SixPlayer").gameObject;

        // These two roots are opened by an explicit name, because their objects are named
        // "SettingPanel" and "NotificationPanel" and not after their types.
        var menu = LobbyOpen<Setting>("SettingPanel");
        menu.SoundToggel = LobbyAt(menu, "SoundToggel").gameObject;
        menu.VibrateToggel = LobbyAt(menu, "VibrateToggel").gameObject;
        var notices = LobbyOpen<Notification>("NotificationPanel");
        foreach (var slide in new Component[] { menu, notices }) slide.GetComponent<RectTransform>().anchoredPosition = new Vector2(1280f, 0f);
        LobbyHide(LobbyPanel<FeedBack>());

        var help = LobbyPanel<HelpScreen>();
        // Buttons enter RummyTypeRuleBtnList in the order Point, Deal, Pool, Raise, Classic, so
        // Point is index 0. Each game also gets a rules text; for example,
        // "PointRummyRulesScrollView/RulesText" reads "Point Rummy rules".
        foreach (var rules in new[] { "Point", "Deal", "Pool", "Raise", "Classic" })
        {
            help.RummyTypeRuleBtnList.Add(LobbyAt(help, "RummyTypeRuleBtn/" + rules + "Btn").gameObject);
            LobbyAt(help, rules + "RummyRulesScrollView/RulesText").gameObject.AddComponent<Text>().text = rules + " Rummy rules";
        }

        var web = LobbyOpen<WebViewLoad>();
        // The web view's canvas has a scale factor of 1.5.
        web.gameObject.AddComponent<Canvas>().scaleFactor = 1.5f;
        // The casts need these children to carry a RectTransform, or they throw
        // InvalidCastException.
        web.webPanel = (RectTransform)LobbyAt(web, "webPanel");
        web.buttonStrip = (RectTransform)LobbyAt(web, "webPanel/buttonStrip");
        web.buttonStrip.sizeDelta = new Vector2(1080f, 100f);
        web.HeaderTxt = LobbyAt(web, "webPanel/buttonStrip/HeaderTxt").gameObject.AddComponent<Text>();
        LobbyHide(web.webPanel);

        // The table chooser: a panel for each game, its player counts, tables and stake slider.
        var chooser = LobbyAt(dash, "ChooseTableBg");
        dash.ChooseTableBg = chooser.gameObject;
        LobbyHide(chooser);
        var select = LobbyOpen<SelectGame>();
        var panels = new Dictionary<string, Transform>();
        // Each game panel is kept by its game name so later paths can pick a panel by their first
        // segment. Every panel starts hidden.
        foreach (var game in new[] { "Point", "Deal", "Pool", "Raise" })
        {
            panels[game] = LobbyAt(chooser, "SelectGameType" + game);
            LobbyHide(panels[game]);
        }
        // Each call returns its buttons in the order of the names. The Pool panel gets two groups:
        // player counts and the 101 or 201 choice.
        LobbyButtons(panels["Point"], "PlayerSelectionBg", "Players2", "Players4", "Players6");
        LobbyButtons(panels["Deal"], "PlayerSelectionDeals", "Deals2", "Deals4", "Deals6");
        LobbyButtons(panels["Raise"], "PlayerSelectionRaise", "Players2", "Players4", "Players6");
        LobbyButtons(panels["Pool"], "PlayerSelectionPoolBg", "Players2", "Players4", "Players6");
        LobbyButtons(panels["Pool"], "SelectGameTypePoolBg", "Pool101", "Pool201");
        // Each table button must also have a "Selected" child.
        foreach (var table in LobbyButtons(chooser, "ChooseTableContent", "RedTable", "CyanTable")) LobbyAt(table, "Selected");
        // The first path segment picks the panel and the rest is looked up under it. For example,
        // "Raise/MaxPointBg/MaxPointValueRstxt" becomes panels["Raise"] with
        // "MaxPointBg/MaxPointValueRstxt". Every path must contain a '/'.
        foreach (var path in new[] { "Point/PointValueBg/PointValueRstxt", "Point/TypePointRummyValuetxt", "Deal/EntryValueBg/EntryValueRstxt", "Deal/TypeDealRummyValuetxt",
            "Pool/EntryFeePoolBg/EntryFeePoolRstxt", "Pool/TypePoolRummyValuetxt", "Raise/StartPointBg/StartPointValueRstxt", "Raise/MaxPointBg/MaxPointValueRstxt",
            "Raise/InstructionBg/InstructionValuetxt", "Raise/TypeRaiseStartPointValuetxt", "Raise/TypeRaiseMaxPointValuetxt" })
            LobbyAt(panels[path.Split('/')[0]], path.Substring(path.IndexOf('/') + 1)).gameObject.AddComponent<Text>();
        // The stake slider is set to 400 by 20 units.
        var slider = LobbyAt(chooser, "SliderPointValue").gameObject.AddComponent<Slider>();
        ((RectTransform)slider.transform).sizeDelta = new Vector2(400f, 20f);
        LobbyAt(chooser, "SliderBackground");
        // The raise panel is the raise-rummy popup; its texts are the raise values.
        panels["Raise"].gameObject.AddComponent<RaiseRummy>().XDelerTurn = new[] { "StartPointBg/StartPointValueRstxt", "MaxPointBg/MaxPointValueRstxt", "InstructionBg/InstructionValuetxt" }
            .Select(p => panels["Raise"].Find(p).GetComponent<Text>()).ToArray();

        // The game-information confirm popup is a child of the dashboard, starts hidden, and is
        // handed to SelectGame.
        var confirm = LobbyAt(dash, "GameInformationPopUp");
        foreach (var name in new[] { "NameValue", "PointvalueGameInfo", "MaxPlayerValueGameInfo", "GameinfoTimertxt" }) LobbyAt(confirm, name).gameObject.AddComponent<Text>();
        LobbyHide(confirm);
        select.GameInformationPopUp = confirm.gameObject;
    }

    /// <summary>Profile, avatar, wallet, withdrawal, PAN card, leaderboard, daily bonus, spinner, refer and invitations.</summary>
    static void BuildLobbyScreens()
    {
        var profile = LobbyPanel<ProfileController>();
        foreach (var name in new[] { "editBtn", "submitBtn", "profilePIC", "noStatus/noStatusText", "mailStatus/mailStatusText" }) LobbyAt(profile, name);
        // Only these five profile entries get a Text. The lookups on the line above keep no
        // result.
        foreach (var name in new[] { "updatePlayerMail", "updatePlayerNo", "gamePlayNoText", "gameWonNoText", "gameLostNoText" }) LobbyAt(profile, name).gameObject.AddComponent<Text>();
        // The name field is not interactable, and the submit button is hidden, so the profile
        // opens with only the edit button showing.
        LobbyField(profile, "updatePlayerName").interactable = false;
        LobbyHide(LobbyAt(profile, "submitBtn"));
        LobbyHide(LobbyPanel<SelectAvatar>());

        var wallet = LobbyPanel<WalletScreen>();
        // Each wallet value is looked up under the path "WalletData/WalletContent/".
        foreach (var name in new[] { "WalletDataTotalCash", "WinningswalletRs", "unUtilizedRs", "CashBonusRs", "SurpriseBonusRs", "SignupBonusRs", "verifyText" })
            LobbyAt(wallet, "WalletData/WalletContent/" + name).gameObject.AddComponent<Text>();
        LobbyAt(wallet, "verifyButton").gameObject.AddComponent<Button>();
        LobbyField(wallet, "RedeemCouponPopup/RedeemCouponInputField");
        LobbyHide(LobbyAt(wallet, "RedeemCouponPopup"));
        LobbyHide(LobbyAt(wallet, "My_Wallet_Help_Desk"));

        var withdrawal = LobbyPanel<MyWalletWithdrawal>();
        foreach (var name in new[] { "WithdrawalMoneyToggle", "InstantPaytmWithdrawalToggle", "instantWithdrawalToggle" }) LobbyAt(withdrawal, name).gameObject.AddComponent<Toggle>();
        foreach (var name in new[] { "MyWalletWithdrawalCashbgtxt", "TotalWithdrawalAmountValue" }) LobbyAt(withdrawal, name).gameObject.AddComponent<Text>();
        // The withdrawal amount is handled only at the end of the edit, not on each key press.
        LobbyFieldEvents(LobbyField(withdrawal, "inputFieldToWithdrawal"), null, withdrawal.OnEnterAmount);

        // The PAN form, with the date-of-birth calendar: a day cell (Item1) that the calendar copies into its grid.
        var pan = LobbyPanel<VerificationPanCard>();
        var number = LobbyField(pan, "PanNumberinput");
        // OnEdit gets the field itself rather than the new text.
        number.onValueChanged.AddListener(_ => pan.OnEdit(number));
        number.onEndEdit.AddListener(_ => pan.OnEditPanCardNumberEnd());
        LobbyField(pan, "PanCardHolderNameinput");
        var states = LobbyAt(pan, "StateinputDropdown").gameObject.AddComponent<Dropdown>();
        // The state options go in by index, from 0 for "Delhi" to 3 for "Maharashtra", and the
        // listener drops that index.
        states.AddOptions(new List<string> { "Delhi", "Goa", "Kerala", "Maharashtra" });
        states.onValueChanged.AddListener(_ => pan.OnStateSelect());
        LobbyAt(states, "Label");
        LobbyAt(pan, "Stateinputtxt").gameObject.AddComponent<Text>().text = "Select State";
        LobbyAt(pan, "MyPanCardImage");
        var calendar = LobbyAt(pan, "Calendar").gameObject.AddComponent<CalendarController>();
        // The calendar writes its picked date into the Text on DateOfBirthinput, and that Text's
        // child shows "DD/MM/YYYY" as a hint.
        calendar._target = LobbyAt(pan, "DateOfBirthinput").gameObject.AddComponent<Text>();
        LobbyAt(pan, "DateOfBirthinput/DateOfBirthinputsPlaceholder").gameObject.AddComponent<Text>().text = "DD/MM/YYYY";
        var days = LobbyAt(calendar, "CalendarPanel");
        calendar._calendarPanel = days.gameObject;
        calendar._yearNumText = LobbyAt(days, "Year").gameObject.AddComponent<Text>();
        calendar._monthNumText = LobbyAt(days, "Month").gameObject.AddComponent<Text>();
        // Item1 is the day cell, with a Text and a CalendarDateItem on it.
        calendar._item = LobbyAt(days, "Item1").gameObject;
        calendar._item.AddComponent<Text>();
        calendar._item.AddComponent<CalendarDateItem>();
        // The day panel is turned off by deactivating it, not by scale as the other screens are.
        days.gameObject.SetActive(false);

        var board = LobbyPanel<LeaderBoard>();
        // The leaderboard's Canvas is the first entry of the sorting-order list made below, so it
        // must exist before that list is built.
        board.gameObject.AddComponent<Canvas>();
        var list = LobbyAt(board, "LeaderBoardScrollView").gameObject.AddComponent<ScrollRect>();
        list.content = (RectTransform)LobbyAt(list.viewport, "LeaderContent");
        foreach (var name in new[] { "UserLeaderBoardData", "ProfilePictureLB", "Friend_Global_Header/FriendTab", "Friend_Global_Header/GlobalTab" }) LobbyAt(board, name);
        // The canvases of the popups go on the "popups" sorting layer.
        new GameObject("SortingOrder").AddComponent<SetSortingOrder>().canvasesRef = new List<Canvas> { board.GetComponent<Canvas>(), GameObject.Find("ErrorMessage").GetComponent<Canvas>() };

        // Seven day cards; the code finds the parts of each card by name.
        var daily = LobbyPanel<DailyBouns>();
        // Seven day cards are made, Day1 to Day7, all under DailyBounsParent.
        for (int day = 1; day <= 7; day++) LobbyAt(daily, "DailyBounsParent/Day" + day);
        LobbyAt(daily, "heartImage");
        LobbyAt(daily, "DailyBonusChipsParent");

        // The wheel: eight slots, and its buttons and coin targets.
        var spinner = LobbyPanel<DailyBonusSpinner>();
        // The wheel's eight slot texts run from Slot0 to Slot7.
        for (int slot = 0; slot < 8; slot++) LobbyAt(spinner, "DailySpinnerBG/Spinner/Text/Slot" + slot).gameObject.AddComponent<Text>();
        foreach (var name in new[] { "Spinner_Button", "Win_more_bonus", "Close_Button", "DailySpinnerRsObject/DailySpinnerRsObjecttxt", "DailySpinnerChipsParent", "Shadow" })
            LobbyAt(spinner, name);
        // This path was already looked up in the loop above, and only here does it get its Text.
        LobbyAt(spinner, "DailySpinnerRsObject/DailySpinnerRsObjecttxt").gameObject.AddComponent<Text>();
        // The spin curve eases in and out from 0 to 1 over a time of 0 to 1.
        spinner.animationCurves = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
        var bonus = LobbyPanel<HowToGetMoreBonus>();
        // Five boxes in each of the two tiers give ten PercentageValue texts.
        for (int box = 0; box < 5; box++)
            foreach (var tiers in new[] { "DailyStreakBg", "InvitedBonusBg" }) LobbyAt(bonus, tiers + "/Box" + box + "/PercentageValue").gameObject.AddComponent<Text>();

        LobbyHide(LobbyPanel<ReferAndEarn>());
        // The name is passed as given, so LobbyPanel adds no "Screen" and opens the root
        // "AcceptOrReject", which it hides by scale.
        var invitation = LobbyPanel<AcceptOrReject>("AcceptOrReject");
        foreach (var name in new[] { "InviteFriendName", "InviteFriendTimertxt", "InviteFriendRummytype", "InviteFriendMaxPlayer", "InviteFriendPointvalue" })
            LobbyAt(invitation, name).gameObject.AddComponent<Text>();
        LobbyAt(invitation, "InviteFriendProPic");
    }

    /// <summary>The loose components no code calls that need no pointer: a scrolling background and a piece that follows a
    /// tower (the pointer ones stand in the Jalvatix scene).</summary>
    static void BuildLobbyLooseParts()
    {
        // The background scroller sits on a new object of its own.
        new GameObject("ScrollingBackground").AddComponent<BackgroundScroller>();
        var tower = new GameObject("tower1");
        // The tower sits 3 units up, and both the tower and its follower carry a CircleCollider2D.
        tower.transform.position = new Vector3(0f, 3f, 0f);
        tower.AddComponent<CircleCollider2D>();
        var follower = new GameObject("TowerFollower");
        follower.AddComponent<CircleCollider2D>();
        // TestScript's field "tower1" is set through reflection to the tower object.
        LobbySet(follower.AddComponent<TestScript>(), "tower1", tower);
    }

    /// <summary>A component on an open root object named after its type (or the name given).</summary>
    static T LobbyOpen<T>(string name = null) where T : Component => GameObject.Find(name ?? typeof(T).Name).AddComponent<T>();

    /// <summary>A screen: a component on an open root object, hidden by scale.</summary>
    static T LobbyPanel<T>(string name = null) where T : Component
    {
        // With no name given, the root is the type name plus "Screen"; for example, SignIn opens
        // "SignInScreen".
        var panel = LobbyOpen<T>(name ?? typeof(T).Name + "Screen");
        panel.transform.localScale = Vector3.zero;
        return panel;
    }

    /// <summary>The child at this path under an open object, made when it is not there.</summary>
    static Transform LobbyAt(Component parent, string path) => parent.transform.Find(path);

    /// <summary>
    /// These overloads hide by scale and leave the object active, because GameObject.Find returns
    /// only active objects. Lookups by name still reach a hidden screen.
    /// </summary>
    static void LobbyHide(Component c) => c.transform.localScale = Vector3.zero;

    static void LobbyHide(GameObject go) => go.transform.localScale = Vector3.zero;

    /// <summary>
    /// The InputField is added to the child at that path and returned.
    /// </summary>
    static InputField LobbyField(Component parent, string path) => LobbyAt(parent, path).gameObject.AddComponent<InputField>();

    /// <summary>A field's events as the inspector wires them: typing, and the end of the edit.</summary>
    static void LobbyFieldEvents(InputField field, System.Action changed, System.Action ended)
    {
        // A null handler is skipped, so a field can be wired for typing only, for the end of the
        // edit only, or both.
        if (changed != null) field.onValueChanged.AddListener(_ => changed());
        if (ended != null) field.onEndEdit.AddListener(_ => ended());
    }

    static Dropdown LobbyDropdown(Component parent, string name, params string[] options)
    {
        var dropdown = LobbyAt(parent, name).gameObject.AddComponent<Dropdown>();
        // Options are added after any the dropdown already holds, in the order given.
        dropdown.AddOptions(new List<string>(options));
        return dropdown;
    }

    /// <summary>A row of buttons under a named group, in the order the code counts them.</summary>
    static List<Transform> LobbyButtons(Transform parent, string group, params string[] names)
    {
        // Each button gets a Button and an Image, and the list keeps the order of the names.
        var buttons = new List<Transform>();
        foreach (var name in names)
        {
            var button = LobbyAt(parent, group + "/" + name);
            button.gameObject.AddComponent<Button>();
            button.gameObject.AddComponent<Image>();
            buttons.Add(button);
        }
        return buttons;
    }

    /// <summary>
    /// Only instance fields of the target's own runtime type are searched, public or not, by exact
    /// name. If no field has that name, GetField returns null and the SetValue call throws.
    /// </summary>
    static void LobbySet(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
