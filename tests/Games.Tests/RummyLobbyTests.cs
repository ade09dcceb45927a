/*
 * Runs the Rummy lobby through a scripted player, with one fact per lobby job and data-driven
 * checks of its input rules, bonus day states, wheel angle and money format. Each test first calls
 * Lobby, which starts the scene and stores the player. It then feeds text commands through Do
 * (call, type, wait, server, drop) and reads the results back from the scene's objects, from
 * Printed (the run's printed output) and from Sent, the client lines in that output. Server and
 * Asked build the en/data envelope, and Q lets that JSON be written with single quotes. The
 * constructor runs before each test and nulls the socket class's static delegates, so handlers
 * left by an earlier test cannot answer messages in this one.
 */
using System;
using System.Linq;
using System.Reflection;
using Rummy;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>The Rummy lobby: each job from the start (player data rummy-lobby.json: Meera, user 7, picture "avatar/7.png").</summary>
    public class RummyLobbyTests : PlayerTest
    {
        /// <summary>
        /// The player of the running test. Lobby replaces it, so a second Lobby call within one
        /// test (as in R18 and R22) sends every later command to the new player.
        /// </summary>
        global::Player player;

        /// <summary>Engine.Reset forgets the objects of the test before: their handlers of the socket's static events go with them.</summary>
        public RummyLobbyTests()
        {
            // Walks every static field of SocketHendler, public or not, and nulls each one whose
            // type is a delegate; fields of other types keep their values. Without this, a handler
            // added by an object of an earlier test would still run on the next server message.
            foreach (var f in typeof(SocketHendler).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
        }

        /// <summary>
        /// Starts the player data named rummy-lobby, optionally as an Android run. R22 shows the
        /// difference: the same web view prints no native: line without Android and a showWebView
        /// line with it.
        /// </summary>
        void Lobby(bool android = false) => player = Start("rummy-lobby", android);

        /// <summary>
        /// Sends each line to the player in order, so a later command sees the effects of the
        /// earlier ones.
        /// </summary>
        void Do(params string[] lines) { foreach (var line in lines) player.Command(line); }

        /// <summary>
        /// Lets JSON be written inside C# strings with single quotes: Q("{'snd':1}") gives
        /// {"snd":1}. Every single quote is replaced, so data written this way cannot carry a
        /// literal apostrophe.
        /// </summary>
        static string Q(string text) => text.Replace('\'', '"');

        /// <summary>The server sends this message; ' stands for " in the data.</summary>
        void Server(string en, string data) => player.Command("server {\"en\":\"" + en + "\",\"data\":" + Q(data) + "}");

        /// <summary>The client asked for this; ' stands for " in the data.</summary>
        void Asked(string en, string data = "{}") => Assert.Contains("client: req {\"en\":\"" + en + "\",\"data\":" + Q(data) + "}", Sent);

        /// <summary>
        /// Keeps only the printed lines that begin with "client: ", joined by newlines, so requests
        /// can be counted or matched apart from the rest of the output. It is rebuilt from Printed
        /// on every read, so a value kept in a variable (as before in R20) is a snapshot.
        /// </summary>
        string Sent => string.Join("\n", Printed.Split('\n').Where(l => l.StartsWith("client: ")));

        /// <summary>
        /// Finds the first runtime object with that name. First throws when none matches, so the
        /// test fails at the lookup; with two objects of the same name, only the first one found is
        /// read.
        /// </summary>
        static GameObject Obj(string name) => Runtime.Objects.First(g => g.name == name);

        static string Shown(string name) => global::Player.TextOf(Obj(name));

        /// <summary>
        /// Visibility of the screens and popups is read from the local scale throughout:
        /// Vector3.one means shown and Vector3.zero means hidden.
        /// </summary>
        static Vector3 Scale(string name) => Obj(name).transform.localScale;

        /// <summary>
        /// Reads the digit under an OTP box numbered from 0: Digit(2) reads the Digit child of
        /// Box2. Find returns null for a missing child, so a wrong index fails with a null
        /// reference.
        /// </summary>
        static string Digit(int box) => global::Player.TextOf(Obj("Box" + box).transform.Find("Digit").gameObject);

        /// <summary>
        /// A field counts as marked invalid only when its RedLine child is at full scale; any other
        /// scale, zero included, reads as not marked.
        /// </summary>
        static bool Marked(string field) => Obj(field).transform.Find("RedLine").localScale == Vector3.one;

        /// <summary>
        /// Name of the sprite on the object's Image, or null when no sprite is set; an object
        /// without an Image throws here instead.
        /// </summary>
        static string SpriteOf(string name) => Obj(name).GetComponent<Image>().sprite?.name;

        /// <summary>
        /// Reads an instance field of any access level by name through reflection, for state the
        /// types do not expose. GetField returns null for a misspelt name, so the call then throws
        /// NullReferenceException rather than returning null.
        /// </summary>
        static object Get(object target, string field) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

        /// <summary>
        /// Gives the error popup as "title: message" and appends " (closed)" unless ErrorMessage is
        /// at full scale; while open, for example, it reads "SignIn: Please Enter Valid Data". The
        /// texts remain after closing, so tests that expect a closed popup check only the ending.
        /// </summary>
        static string Popup => Shown("TitleText") + ": " + Shown("MessageText") + (Scale("ErrorMessage") == Vector3.one ? "" : " (closed)");

        // ---- the jobs ---------------------------------------------------------------------------------------

        [Fact]
        public void R1_TheTestSignInFormPostsTheGameAndSignsUpWithTheToken()
        {
            // Clicking send before the form is filled must not post anything.
            Lobby();
            Do("call TempAPiCall SendBtnClick");
            Assert.DoesNotContain("client: POST", Printed);
            Do("type UserId 9", "type EntryFee 20", "type ConnectionId 4", "type DistAmt 30", "type UserName Kiran",
                "call Dropdown#GameMode set_value 1", "call Dropdown#GameSubType set_value 1", "call Dropdown#RaiseModeMin set_value 2", "call TempAPiCall SendBtnClick");
            // The POST body is checked as one contiguous piece in the order its fields are
            // written, and its game mode fields are checked separately on the next line, so the
            // field order matters to this assertion.
            Assert.Contains(Q("client: POST http://127.0.0.1:3000/otherGamesApi/createGameRequest.php {'raise_detail':{'min':'1','max':'2','raise':'0.2'},'user_id':'9','entry_fee':'20'," +
                "'no_of_spot':'2','con_id':'4','dist_amt':'30','display_name':'Kiran'"), Printed);
            Assert.Contains(Q("'game_mode':'Pool','game_mode_sub_type':'101'"), Printed);
            // A raw server line, without the en/data envelope, answers the POST. Its status true
            // hands the utoken to the SignUp request that follows within the short wait.
            Do(Q("server {'status':true,'data':{'utoken':'tok-9'}}"), "wait 0.2");
            Assert.Contains(Q("client: req {'en':'SignUp','data':{'game_mode':'Pool','user_id':'9','user_name':'Kiran','utoken':'tok-9'"), Sent);
            Assert.Equal("Loading...", Shown("PreLoader_Text"));
            // A second click whose answer has status false must send no further request with a
            // token: only one client line carries one.
            Do("call TempAPiCall SendBtnClick", Q("server {'status':false,'data':{}}"), "wait 0.2");
            Assert.Single(Sent.Split('\n'), l => l.Contains("tok-"));
            // The answer seats the one who signed up, at a table of the game chosen, on the lobby's connection: the
            // creator's GBL reaches the server and nobody signs up again, until a reconnect signs up as Kiran.
            var socket = SocketHendler.Inst.socket.Socket;
            // Seat index 1 carries the signed-up user and entry 0 is empty, yet playerList[0] is
            // expected to show that user.
            Server("SignUp", "{'_id':'tb9','table_name':'Pool Rummy','theme':'red','bv':'20','tst':'','private':1,'creator':'9','pi':[{},{'si':1,'uid':'9','un':'Kiran','pp':'1','Chips':'500','totalCash':'100','s':'playing','dps':'0','tdps':'0','secTime':'20'}]}");
            Do("wait 1");
            Assert.Equal("Kiran", global::Player.TextOf(PlayerController.Inst.playerList[0].UserName));
            Assert.Equal(TypeOfRummy.POOL_RUMMY, Get(GlobalClass.Inst, "typeOfRummy"));
            // The same socket object before and after shows that the answer was handled on the
            // existing connection.
            Assert.Same(socket, SocketHendler.Inst.socket.Socket);
            Asked("GBL");
            // Exactly two SignUp lines in all: the answer triggers no further SignUp.
            Assert.Equal(2, Sent.Split('\n').Count(l => l.Contains(Q("'en':'SignUp'"))));
            // After the connection drops, four seconds of waiting give a fresh SignUp, and the
            // last one must carry the stored name and token with retry 0 and reconnect false.
            Do("drop", "wait 4");
            Assert.EndsWith(Q("{'en':'SignUp','data':{'game_mode':'Pool','user_id':'9','user_name':'Kiran','utoken':'tok-9','retry':0,'reconnect':false}}"), Sent.Split('\n').Last(l => l.Contains("SignUp")));
        }

        [Fact]
        public void R2_SignInTakesAnEmailOrAMobileAndAValidPassword()
        {
            Lobby();
            // The email has no dot after the @ and the three-letter password is too short, so both
            // fields get their red line and the popup opens.
            Do("call SignIn OpenSignInScreen", "type EnterEmailMobile meera@mail", "type ShowPasswordField abc", "call SignIn SignButton");
            Assert.True(Marked("EnterEmailMobile"));
            Assert.True(Marked("SignInPassword"));
            Assert.Equal("SignIn: Please Enter Valid Data", Popup);
            // A ten-digit mobile number passes in the email field. ShowMeMyPassword copies the
            // hidden field's text into the visible field and shows that field, which the asserts
            // after the sign-in then read.
            Do("call ErrorMessage CloseErrorPopUp", "type EnterEmailMobile 9876543210", "type ShowPasswordField secret123", "call SignIn ShowMeMyPassword", "call SignIn SignButton");
            Assert.False(Marked("EnterEmailMobile"));
            Assert.Equal("secret123", Shown("DontShowMyPasswordField"));
            Assert.Equal(Vector3.one, Scale("DontShowMyPasswordField"));
            Assert.EndsWith("(closed)", Popup);
        }

        [Fact]
        public void R3_GoogleLoginCallsTheNativeLoginHelperOnAndroid()
        {
            Lobby(android: true);
            Do("call SignIn Login_Action GOOGLE", "call SignIn Login_Action GoogleSilently", "call SignIn Login_Action FB");
            Assert.Contains("native: loginWithGoogle <android.app.Activity> AndroidNativeAccessor {\"appId\":", Printed);
            Assert.Contains("native: loginWithGoogleSilently <android.app.Activity> AndroidNativeAccessor", Printed);
            // Splitting on a marker gives one more piece than there are occurrences of it, so
            // Length - 1 counts them: here two for the three actions.
            Assert.Equal(2, Printed.Split("Login_success Login_error").Length - 1);
        }

        [Fact]
        public void R4_SignUpChecksTheEmailAndPasswordAndKeepsTheReferCode()
        {
            Lobby();
            // A short password shows the tooltip at once; after the button press and 5.1 s of
            // waiting, the tooltip is hidden again.
            Do("call SignUp OpenSignUpScreen", "type EnterEmailAddress meera.mail", "type SignUpShowPasswordField short");
            Assert.True(Marked("EnterEmailAddress"));
            Assert.Equal(Vector3.one, Scale("ToolTipsPopUp"));
            Do("call SignUp SignUpButton", "wait 5.1");
            Assert.Equal("SignIn: Please Enter Valid Data", Popup);
            Assert.Equal(Vector3.zero, Scale("ToolTipsPopUp"));
            // With the refer field opened and filled, a valid email and a password of eight or
            // more characters, the refer code is kept on the game manager, its field is hidden and
            // no error popup stays open.
            Do("call ErrorMessage CloseErrorPopUp", "call SignUp OpenReferCodeField", "type ReferCode FRIEND50", "type EnterEmailAddress meera@mail.com",
                "type SignUpShowPasswordField longer123", "call SignUp SignUpButton");
            Assert.Equal(Vector3.zero, Scale("IhaveReferCode"));
            Assert.Equal("FRIEND50", Get(Rummy.GameManager.Inst, "ReferCode"));
            Assert.EndsWith("(closed)", Popup);
        }

        [Fact]
        public void R5_MobileVerificationOtpBoxesAndForgotPassword()
        {
            Lobby();
            // A five-digit number marks the mobile field invalid; the ten-digit one typed next
            // clears the mark.
            Do("call MobileVerify ForgotPassword", "type EnterMobile 12345");
            Assert.True(Marked("EnterMobile"));
            Do("type EnterMobile 9876543210", "call MobileVerify SendOtp", "call MobileVerify OpenMobileVerifyScreen");
            Assert.False(Marked("EnterMobile"));
            // The verification text shows the number after a +91 prefix.
            Assert.Equal("Please enter one time verification code sent to +91 9876543210", Shown("VerificationCodetxt"));
            // Three typed digits fill boxes 0 to 2 and the rest show "-", giving "1 2 3 - - -". A
            // short code also shows box 0's error and the OTP popup, with the cancel button
            // hidden.
            Do("type EnterOTP 123", "call MobileVerify SubmitOtpButton");
            Assert.Equal("1 2 3 - - -", string.Join(" ", Enumerable.Range(0, 6).Select(Digit)));
            Assert.Equal(Vector3.one, Obj("Box0").transform.Find("Error").localScale);
            Assert.Equal("OTP: Enter Valid OTP ", Popup);
            Assert.Equal(Vector3.zero, Scale("CancelBtn"));
            // After a resend for a forgotten password, six digits fill every box and clear the
            // error.
            Do("call ErrorMessage CloseErrorPopUp", "call MobileVerify ResendOtpForgotPassword", "type EnterOTP 482913", "call MobileVerify SubmitOtpButton");
            Assert.Equal("4 8 2 9 1 3", string.Join(" ", Enumerable.Range(0, 6).Select(Digit)));
            Assert.Equal(Vector3.zero, Obj("Box0").transform.Find("Error").localScale);
            Assert.EndsWith("(closed)", Popup);
            // VerifyYourMobileNumber swaps which of the two resend buttons is visible.
            Do("call MobileVerify VerifyYourMobileNumber");
            Assert.Equal(Vector3.one, Scale("ResendOTPbtn"));
            Assert.Equal(Vector3.zero, Scale("ResendOTPForgotPasswordbtn"));
        }

        [Fact]
        public void R6_ResetPasswordWantsTwoEqualValidPasswords()
        {
            Lobby();
            // "pass1" has five characters, too short, so CreatePassword is marked; "newpass11"
            // clears the mark.
            Do("call ResetPassword OpenResetPassword", "type ShowPasswordField_Create pass1");
            Assert.True(Marked("CreatePassword"));
            // Two valid but different passwords give the mismatch popup.
            Do("type ShowPasswordField_Create newpass11", "type ShowPasswordField_Confirm newpass12", "call ResetPassword CheckPasswordMatch");
            Assert.False(Marked("CreatePassword"));
            Assert.Equal("Password: Password not Match", Popup);
            // The confirm field's visible copy is shown and typed into; with equal texts, the
            // check prints "Password Match".
            Do("call ErrorMessage CloseErrorPopUp", "call ResetPassword ShowMeMyPassword_Confirm", "type DontShowMyPasswordField_Confirm newpass11", "call ResetPassword CheckPasswordMatch");
            Assert.Contains("Password Match", Printed);
            Assert.EndsWith("(closed)", Popup);
        }

        [Fact]
        public void R7_DashboardButtonsAndTheTutorial()
        {
            Lobby();
            Assert.Equal("Meera", Shown("UserTxt"));
            Assert.True(Obj("SixPlayer").GetComponent<Button>().interactable);
            // Choosing two players disables the two-player button; the six-player one was enabled
            // before.
            Do("call MainDashBoard PlayButton 2");
            Assert.False(Obj("TwoPlayer").GetComponent<Button>().interactable);
            // Eight seconds of waiting let how-to-play load the Rummy scene in tutorial mode, with
            // its own name in the first seat.
            Do("call MainDashBoard OnClickHowToPlay", "wait 8");
            Assert.Equal("Rummy", Scenes.Current);
            Assert.Equal(GameModeType.Tutorial, Get(Rummy.GameManager.Inst, "_gameMode"));
            Assert.Equal("MTR_666", global::Player.TextOf(PlayerController.Inst.playerList[0].UserName));
        }

        [Fact]
        public void R8_TheSideMenuSettingsSoundAndVibration()
        {
            Lobby();
            // Opening settings asks the server for DGS and, within 0.3 s, slides the panel to
            // anchored position zero.
            Do("call Setting OpenSettingScreen", "wait 0.3");
            Asked("DGS");
            Assert.Equal(Vector2.zero, Setting.Inst.GetComponent<RectTransform>().anchoredPosition);
            // The reply's snd 1 and vib 0 set the sound flag to 1 and give the vibrate toggle its
            // off sprite.
            Server("DGS", "{'snd':1,'vib':0}");
            Assert.Equal(1, RummySoundManager.Inst.SoundOnOffCheck);
            Assert.Equal("switch_off", SpriteOf("VibrateToggel"));
            // Each toggle flips its state and sends CGS with the new value: sound goes from 1 to 0
            // and vibrate from 0 to 1, which GlobalClass.isVibrate also records.
            Do("call Setting SoundOnOffBtn", "call Setting VibrateOnOffBtn");
            Asked("CGS", "{'Sound':0}");
            Asked("CGS", "{'vibrate':1}");
            Assert.Equal(0, RummySoundManager.Inst.SoundOnOffCheck);
            Assert.Equal("switch_off", SpriteOf("SoundToggel"));
            Assert.Equal("switch_on", SpriteOf("VibrateToggel"));
            Assert.Equal(true, Get(GlobalClass.Inst, "isVibrate"));
            // Turning sound back on plays the button clip through the button source, and closing
            // slides the panel back to x 1280 within 0.3 s.
            Do("call Setting SoundOnOffBtn", "call Setting CloseSettingScreen", "wait 0.3");
            Assert.Equal(1, RummySoundManager.Inst.SoundOnOffCheck);
            Assert.Equal(RummySoundManager.Inst.BtnSoundClip, RummySoundManager.Inst.asBtnSoundSource.lastPlayed);
            Assert.Equal(1280f, Setting.Inst.GetComponent<RectTransform>().anchoredPosition.x);
        }

        [Fact]
        public void R8_TheSideMenuItems()
        {
            Lobby();
            // MyAccount asks for MP, and TermsCondition opens the web view under its own header.
            Do("call Setting MyAccount", "call Setting TermsCondition");
            Asked("MP");
            Assert.Equal("Terms & Conditions", Shown("HeaderTxt"));
            Do("call WebViewLoad CloseWebView", "call Setting Feedback");
            Assert.Equal(Vector3.one, Scale("FeedBackScreen"));
            Do("call FeedBack CloseFeedback", "call Setting Help");
            Assert.Equal(Vector3.one, Scale("HelpScreenScreen"));
            // Logout sends LOGOUT and loads the splash scene within 0.2 s.
            Do("call Setting HelpClose", "call Setting Logout", "wait 0.2");
            Asked("LOGOUT");
            Assert.Equal("SplashScreen", Scenes.Current);
            // The lobby stays signed out: the connection carries on and signs up no one.
            Assert.Single(Sent.Split('\n'), l => l.Contains("SignUp"));
            // Logout empties the name text and leaves the help screen hidden.
            Assert.Equal("", Shown("UserTxt"));
            Assert.Equal(Vector3.zero, Scale("HelpScreenScreen"));
            // How-to-play still starts the tutorial from the signed-out lobby.
            Do("call Setting HowToPlay", "wait 0.2");
            Assert.Equal("Rummy", Scenes.Current);
            Assert.Equal(GameModeType.Tutorial, Get(Rummy.GameManager.Inst, "_gameMode"));
        }

        [Fact]
        public void R9_NotificationsSlideInAndOut()
        {
            Lobby();
            // The RectTransform is read once: the same object moves, so later reads of panel see
            // its current position.
            var panel = Obj("NotificationPanel").GetComponent<RectTransform>();
            // After 0.1 s the panel is partway between 1280 and 0, at neither end; 0.2 s more
            // bring it to zero.
            Do("call Notification OpenNotificationScreen", "wait 0.1");
            Assert.InRange(panel.anchoredPosition.x, 1f, 1279f);
            Do("wait 0.2");
            Assert.Equal(Vector2.zero, panel.anchoredPosition);
            // Closing moves the panel back to x 1280 within 0.3 s.
            Do("call Notification CloseNotificationScreen", "wait 0.3");
            Assert.Equal(new Vector2(1280f, 0f), panel.anchoredPosition);
        }

        /// <summary>
        /// Profile reply used twice below: the mobile is verified and the email is not, and the
        /// game counts add up, 12 won + 5 lost = 17 played.
        /// </summary>
        const string MyProfile = "{'MobileVerify':true,'EmailVerify':false,'un':'Meera','tWon':12,'tloss':5,'tGames':17,'Email':'meera@mail.com','MobileNumber':'9876543210'}";

        [Fact]
        public void R10_TheProfileScreenAndANewName()
        {
            Lobby();
            Do("call Setting MyAccount");
            // The MP reply opens the profile and fills it: the two booleans become VERIFIED and
            // PENDING, and the picture path from the player data is fetched under the server's
            // address.
            Server("MP", MyProfile);
            Do("wait 0.2");
            Assert.Equal(Vector3.one, Scale("ProfileControllerScreen"));
            Assert.Equal(new[] { "VERIFIED", "PENDING", "17", "12", "5", "meera@mail.com", "9876543210", "Meera" },
                new[] { "noStatusText", "mailStatusText", "gamePlayNoText", "gameWonNoText", "gameLostNoText", "updatePlayerMail", "updatePlayerNo", "updatePlayerName" }.Select(Shown));
            Assert.Equal("lbl_pending", SpriteOf("mailStatus"));
            Assert.Contains("client: GET http://127.0.0.1:3000/avatar/7.png", Printed);
            Assert.NotNull(Obj("profilePIC").GetComponent<Image>().sprite);
            // An empty name gives the profile popup for invalid data.
            Do("call ProfileController onClickEditBtnButton", "type updatePlayerName ", "call ProfileController onClickSubmitBtnButton");
            Assert.Equal("Profile: Please Enter Valid Data !!!", Popup);
            // A valid name sends UUN with an empty pp, updates the dashboard name and hides the
            // submit button.
            Do("type updatePlayerName Meera K", "call ProfileController onClickSubmitBtnButton");
            Asked("UUN", "{'un':'Meera K','pp':''}");
            Assert.Equal("Meera K", Shown("UserTxt"));
            Assert.Equal(Vector3.zero, Scale("submitBtn"));
            Do("call ProfileController CloseBtn");
            Assert.Equal(Vector3.zero, Scale("ProfileControllerScreen"));
            // Reopened, the profile and the leaderboard's own row show the new name.
            Do("call Setting MyAccount");
            // Replacing only the quoted name changes the name in the reply and leaves every other
            // field as it was.
            Server("MP", MyProfile.Replace("'Meera'", "'Meera K'"));
            // The LB reply carries the new name in the user's own ranking row, and that row must
            // show it as well as the profile.
            Server("LB", "{'resp':" + Ranking.Replace("'Meera'", "'Meera K'") + "}");
            Assert.Equal(new[] { "Meera K", "Meera K" }, new[] { Shown("updatePlayerName"), Obj("UserLeaderBoardData").GetComponent<LeaderBoardData>().UserNametxt.text });
        }

        [Fact]
        public void R11_TheAvatarPickerAndTheCamera()
        {
            Lobby(android: true);
            // On Android, the avatar screen opens, and the gallery, camera, FbPhoto and close
            // actions run in turn. Taking a picture from the camera asks for the camera permission
            // and records UploadProfile as where the camera was opened from.
            Do("call ProfileController OpenSelectAvatar");
            Assert.Equal(Vector3.one, Scale("SelectAvatarScreen"));
            Do("call SelectAvatar OpenGallery", "call SelectAvatar OpenCamera", "call SelectAvatar FbPhoto", "call SelectAvatar CloseAvatar", "call ProfileController OnTakeFromCamera");
            Assert.Equal(Vector3.zero, Scale("SelectAvatarScreen"));
            Assert.Contains("native: RequestUserPermission android.permission.CAMERA", Printed);
            Assert.Equal("UploadProfile", Get(Rummy.GameManager.Inst, "CameraOpenFrom"));
        }

        /// <summary>
        /// Wallet reply used by R12 and R13; its totalcash of 500 is the amount that R13's
        /// withdrawals are taken from.
        /// </summary>
        const string Balances = "{'totalcash':500,'Winning':120,'Unutilized':300,'Bonus':80,'SignUpBonus':25,'RmDailyBonus':5,'RmGameBonus':3}";

        [Fact]
        public void R12_TheWalletShowsTheBalancesOfItsReply()
        {
            Lobby();
            Do("call WalletScreen OpneWalletScreen");
            Asked("GAB");
            Server("GAB", Balances);
            // Total cash is shown bare and the other amounts after a rupee sign and a space;
            // SurpriseBonusRs is expected to hold only that prefix.
            Assert.Equal(new[] { "500", "₹ 120", "₹ 300", "₹ 80", "₹ ", "₹ 25" },
                new[] { "WalletDataTotalCash", "WinningswalletRs", "unUtilizedRs", "CashBonusRs", "SurpriseBonusRs", "SignupBonusRs" }.Select(Shown));
            Assert.True(Obj("WalletData").GetComponent<ScrollRect>().enabled);
            // The coupon code typed in is printed on redeem, and the help desk then opens.
            Do("call WalletScreen OpenRedeemCoupn", "type RedeemCouponInputField WELCOME10", "call WalletScreen RedeemCouponBtn", "call WalletScreen OpenHelpDesk");
            Assert.Contains("WELCOME10", Printed);
            Assert.Equal(Vector3.one, Scale("My_Wallet_Help_Desk"));
            Do("call WalletScreen CloseRedeemCoupn", "call WalletScreen CloseHelpDesk", "call WalletScreen CloseWalletScreen");
            Assert.Equal(Vector3.zero, Scale("WalletScreenScreen"));
            Assert.Equal(Vector3.zero, Scale("RedeemCouponPopup"));
        }

        [Fact]
        public void R13_WithdrawalTakesTheAmountFromTheBalanceOnceEveryConditionIsTicked()
        {
            Lobby();
            // The balances arrive before the withdrawal screen opens, so its total starts from
            // 500.
            Server("GAB", Balances);
            Do("call MyWalletWithdrawal OpenMyWalletWithdrawal");
            // The line reads "total - amount = rest": the 100 button gives 500 - 100 = 400, and
            // typing 250 then gives 250 left.
            Assert.Equal("₹ 500 - ₹0 = ₹500", Shown("TotalWithdrawalAmountValue"));
            Do("call MyWalletWithdrawal EnterValueOnBtn 100");
            Assert.Equal("₹ 500 - ₹100 = ₹400", Shown("TotalWithdrawalAmountValue"));
            // With one condition toggle off, withdrawing opens the conditions popup; once it is
            // on, the 250 withdrawal is printed and no popup stays open.
            Do("type inputFieldToWithdrawal 250", "call Toggle#InstantPaytmWithdrawalToggle set_isOn false", "call MyWalletWithdrawal btn_withdrawal_Btn");
            Assert.Equal("₹ 500 - ₹250 = ₹250", Shown("TotalWithdrawalAmountValue"));
            Assert.Equal("WithdrawalMoney: Please Select All the Conditions", Popup);
            Do("call ErrorMessage CloseErrorPopUp", "call Toggle#InstantPaytmWithdrawalToggle set_isOn true", "call MyWalletWithdrawal btn_withdrawal_Btn");
            Assert.Contains("WithdrawalMoney 250", Printed);
            Assert.EndsWith("(closed)", Popup);
        }

        /// <summary>Opens the PAN form's calendar, goes a year and a month back (to the month given) and picks its 15th.</summary>
        string PickDateOfBirth(DateTime shown)
        {
            // YearPrev and MonthPrev step back a year and a month from what the calendar shows
            // when opened. The caller must pass the date this lands on, or the returned text will
            // not match the field.
            Do("call CalendarController ShowCalander", "call CalendarController YearPrev", "call CalendarController MonthPrev");
            // Takes the first active date cell that reads 15; every month has one, and the
            // inactive cells of the grid are skipped.
            var cell = Runtime.Objects.First(g => g.activeInHierarchy && g.TryGetComponent<CalendarDateItem>(out _) && global::Player.TextOf(g) == "15");
            Do("call CalendarDateItem#" + cell.name + " OnDateItemClick");
            // Builds dd/MM/yyyy with a two-digit month: month 6 of year Y gives "15/06/Y".
            return "15/" + shown.Month.ToString("00") + "/" + shown.Year;
        }

        [Fact]
        public void R14_PanCardVerificationWithTheDateOfBirth()
        {
            Lobby();
            Do("call VerificationPanCard OpenVerificationPanCard", "type PanNumberinput ABCD1234");
            // ABCD1234 has eight characters and is marked invalid; ABCDE1234F passes.
            Assert.True(Marked("PanNumberinput"));
            // The dropdown's index 2 is read back as the state's name in stateString, and the
            // state placeholder text is hidden.
            Do("type PanNumberinput ABCDE1234F", "type PanCardHolderNameinput Meera Kapoor", "call Dropdown#StateinputDropdown set_value 2");
            Assert.False(Marked("PanNumberinput"));
            Assert.Equal("Kerala", VerificationPanCard.Inst.stateString);
            Assert.Equal(Vector3.zero, Scale("Stateinputtxt"));
            // The date picked lies a year and a month before today, and the field shows it in
            // PickDateOfBirth's format.
            Assert.Equal(PickDateOfBirth(DateTime.Now.AddYears(-1).AddMonths(-1)), Shown("DateOfBirthinput"));
            // No card picture: the camera and gallery are the native app's, and nothing hands their file back.
            Do("call VerificationPanCard OnTakeFromCamera", "call VerificationPanCard VerifyPanCardBtn");
            // With no card picture, verifying reports invalid data, and the camera is recorded as
            // opened for UploadPanCard.
            Assert.Equal("Pan Card Verification: Please Enter Valid Data !!", Popup);
            Assert.Equal("UploadPanCard", Get(Rummy.GameManager.Inst, "CameraOpenFrom"));
        }

        /// <summary>
        /// Four ranked rows: two picture paths are relative and one is absolute, the second row has
        /// the picture path of the player data, and the last row's club is empty.
        /// </summary>
        const string Ranking = "[{'un':'Ravi','club':'Gold','counters':{'lvc':40},'pp':'avatar/3.png'},{'un':'Meera','club':'Silver','counters':{'lvc':32},'pp':'avatar/7.png'}," +
            "{'un':'Asha','club':'Bronze','counters':{'lvc':20},'pp':'http://cdn.example/2.png'},{'un':'Kiran','club':'','counters':{'lvc':9},'pp':'avatar/4.png'}]";

        /// <summary>
        /// The rows built under LeaderContent, in child order, which is rank order in these tests.
        /// </summary>
        static LeaderBoardData[] Rows => Obj("LeaderContent").GetComponentsInChildren<LeaderBoardData>();

        [Fact]
        public void R15_TheLeaderboardOfFriendsAndTheGlobalOne()
        {
            Lobby();
            Do("call LeaderBoard OpenLeaderBoardScreen");
            // Opening the board asks for the friend ranking first.
            Asked("LB", "{'type':'friend'}");
            Server("LB", "{'resp':" + Ranking + "}");
            Assert.Equal(Vector3.one, Scale("LeaderBoardScreen"));
            // Ranks are numbered from 1 in the reply's order.
            Assert.Equal(new[] { "1 Ravi", "2 Meera", "3 Asha", "4 Kiran" }, Rows.Select(r => r.Ranktxt.text + " " + r.UserNametxt.text));
            // The user's own row shows rank, name, club and the lvc counter: 2, Silver and 32
            // here.
            var mine = Obj("UserLeaderBoardData").GetComponent<LeaderBoardData>();
            Assert.Equal("2 Meera Silver 32", string.Join(" ", mine.Ranktxt.text, mine.UserNametxt.text, mine.ClubIconTxt.text, mine.UserRstxt.text));
            // Relative picture paths are fetched under the server's address, and an absolute URL
            // is fetched as given.
            Assert.Contains("client: GET http://127.0.0.1:3000/avatar/3.png", Printed);
            Assert.Contains("client: GET http://cdn.example/2.png", Printed);
            // Tab 1 asks for the global ranking, hides the user's own row and gives the global tab
            // its active sprite.
            Do("call LeaderBoard SetButtonSprite 1");
            Asked("LB", "{'type':'global'}");
            Assert.Equal(Vector3.zero, Scale("UserLeaderBoardData"));
            Assert.Equal("tabs_active", SpriteOf("GlobalTab"));
            // Splitting on the row separator and closing the first piece gives a one-row reply,
            // and the board is rebuilt with only that row.
            Server("LB", "{'resp':" + Ranking.Split("},{")[0] + "}]}");
            Assert.Equal(new[] { "Ravi" }, Rows.Select(r => r.UserNametxt.text));
            // An empty board opens too.
            Do("call LeaderBoard CloseLeaderBoardScreen");
            // An LB reply after closing reopens the board even when it has no rows.
            Server("LB", "{'resp':[]}");
            Do("wait 0.1");
            Assert.Equal(Vector3.one, Scale("LeaderBoardScreen"));
            Assert.Empty(Rows);
        }

        /// <summary>
        /// Seven days of chips, the bonus still open today, and dbc 2 days already claimed.
        /// </summary>
        const string Calendar = "{'chips_array':[100,200,300,400,500,600,700],'daily_bonus':true,'dbc':2}";

        /// <summary>
        /// Day i is the i-th child of the calendar parent, counted from 0.
        /// </summary>
        static Transform Day(int i) => Obj("DailyBounsParent").transform.GetChild(i);

        [Fact]
        public void R16_TheDailyBonusCalendarAndTheClaim()
        {
            Lobby();
            Do("call DailyBouns CFDBSend");
            Asked("CFDB");
            Server("CFDB", Calendar);
            Assert.Equal(Vector3.one, Scale("DailyBounsScreen"));
            // Day index 6 shows chips_array[6], which is 700.
            Assert.Equal("700", global::Player.TextOf(Day(6).Find("FooterChips/Chiplsicon/ChipsValue").gameObject));
            // With dbc 2, day index 2 is the claimable one.
            Assert.True(Day(2).Find("ClaimBtn").GetComponent<Button>().interactable);
            // Claiming sends CDB, relabels the button CLAIMED and adds coin images under the chips
            // parent.
            Do("call DailyBouns Claimed 2", "wait 0.1");
            Asked("CDB");
            Assert.Equal("CLAIMED", global::Player.TextOf(Day(2).Find("ClaimBtn").GetChild(0).gameObject));
            Assert.Contains(Obj("DailyBonusChipsParent").GetComponentsInChildren<Image>(), c => c.name == "Coin");
            Do("call DailyBouns CloseDailyBonusScreen", "call DailyBouns CFDBSend");
            // With daily_bonus false, the already-collected popup opens and the screen stays
            // closed.
            Server("CFDB", Calendar.Replace("true", "false"));
            Assert.Equal("ELDAVEX: You have already collected Daily Bonus! Please come back tomorrow for more..!", Popup);
            Assert.Equal(Vector3.zero, Scale("DailyBounsScreen"));
        }

        /// <summary>
        /// Wheel reply: result 3 picks spinnerData[3] with extras 100; dsBonus 3 and invBonus 10
        /// add up to a total of 13.
        /// </summary>
        const string Wheel = "{'invArray':[5,10,15,20,25],'dayArray':[1,2,3,4,5],'invBonus':10,'dsBonus':3,'result':3," +
            "'spinnerData':[{'extras':10},{'extras':20},{'extras':50},{'extras':100},{'extras':5},{'extras':15},{'extras':25},{'extras':75}]}";

        [Fact]
        public void R17_TheBonusWheelSpinsToTheServersSlotAndTellsHowToGetMore()
        {
            Lobby();
            // A CDB reply on its own opens the spinner screen.
            Server("CDB", Wheel);
            Assert.Equal(Vector3.one, Scale("DailyBonusSpinnerScreen"));
            // Slot3 shows the extras of entry 3, each bonus is followed by " % ", and the total is
            // their sum, 3 + 10 = 13.
            Assert.Equal(new[] { "100", "3 % ", "10 % ", "13" }, new[] { "Slot3", "Daily_Streak_Bonus_Value", "Invite_bonus_value", "Total_Winnings_value" }.Select(Shown));
            Assert.Equal("clickhear", Obj("ClickHear").GetComponent<Animator>().state);
            Do("call HowToGetMoreBonus OpenHowToGetMoreBonusScreen");
            // Box4 shows invArray[4], 25, as a percentage.
            Assert.Equal("25%", global::Player.TextOf(Obj("InvitedBonusBg").transform.Find("Box4/PercentageValue").gameObject));
            // The invite box holding 10, equal to invBonus, is green while box 0, holding 5, is
            // gray; the streak box holding 3, equal to dsBonus, is green.
            Assert.Equal(new[] { "box_gray", "box_green" }, new[] { 0, 1 }.Select(i => Obj("InvitedBonusBg").transform.GetChild(i).GetComponent<Image>().sprite.name));
            Assert.Equal("box_green", Obj("DailyStreakBg").transform.GetChild(2).GetComponent<Image>().sprite.name);
            // Three seconds into the spin the close button is still disabled and no GSR has gone
            // out; by 7.5 s the spin is over and GSR carries the result.
            Do("call HowToGetMoreBonus CloseHowToGetMoreBonusScreen", "call DailyBonusSpinner SpinnerBtu", "wait 3");
            Assert.False(Obj("Close_Button").GetComponent<Button>().interactable);
            Assert.DoesNotContain("GSR", Sent);
            Do("wait 4.5");
            Asked("GSR", "{'result':3}");
            Assert.True(Obj("Close_Button").GetComponent<Button>().interactable);
            Assert.Equal(Vector3.one, Scale("Shadow"));
            Do("call DailyBonusSpinner CloseDailySpinnerBonus");
            Assert.Equal(Vector3.zero, Scale("DailyBonusSpinnerScreen"));
            // A greyed box that turns green gets back the white text the boxes start with.
            Server("CDB", Wheel.Replace("'dsBonus':3", "'dsBonus':2"));
            Assert.Equal(Color.white, Obj("DailyStreakBg").transform.Find("Box1/PercentageValue").GetComponent<Text>().color);
        }

        [Fact]
        public void R18_ReferAndEarnSharesTheLink()
        {
            Lobby();
            Do("call ReferAndEarn OpenReferAndEarn", "call ReferAndEarn WhatsAppShare", "call ReferAndEarn MsgShare");
            Assert.Equal(Vector3.one, Scale("ReferAndEarnScreen"));
            Assert.Equal(2, Printed.Split("Share: ELDAVEX msg https://www.cardportal.example/refer").Length - 1);
            Do("call ReferAndEarn CloseReferAndEarn");
            Assert.Equal(Vector3.zero, Scale("ReferAndEarnScreen"));
            Lobby(android: true);
            Do("call ReferAndEarn FaceBookShare", "call ReferAndEarn Share");
            Assert.Equal(2, Printed.Split("native: putExtra android.intent.extra.TEXT ELDAVEX msg https://www.cardportal.example/refer").Length - 1);
            Assert.Contains("native: startActivity <java.lang.Object>", Printed);
        }

        /// <summary>
        /// Lists, comma-joined in this fixed order, the rule views at full scale: "Pool" when only
        /// Pool's is shown.
        /// </summary>
        static string RulesShown => string.Join(",", new[] { "Point", "Deal", "Pool", "Raise", "Classic" }.Where(r => Scale(r + "RummyRulesScrollView") == Vector3.one));

        [Fact]
        public void R19_HelpShowsTheRulesOfTheGameChosenAndEachTab()
        {
            Lobby();
            Do("call DashBoard SelectGameType Pool", "call Setting Help");
            Assert.Equal(Vector3.one, Scale("HelpScreenScreen"));
            Assert.Equal("Pool", RulesShown);
            Assert.Equal(new[] { "PoolBtn" }, HelpScreen.Inst.RummyTypeRuleBtnList.Where(b => b.transform.localScale == Vector3.one).Select(b => b.name));
            // RummyRuleBtn's index follows the order Point, Deal, Pool, Raise, Classic from 0, so
            // 4 shows Classic and 1 shows Deal.
            Do("call HelpScreen RummyRuleBtn 4");
            Assert.Equal("Classic", RulesShown);
            Do("call HelpScreen RummyRuleBtn 1");
            Assert.Equal("Deal", RulesShown);
            Do("call HelpScreen CloseHelpScreen");
            Assert.Equal(Vector3.zero, Scale("HelpScreenScreen"));
        }

        [Fact]
        public void R20_PracticeAndCashTablesAreChosenAndJoined()
        {
            Lobby();
            // Practice points with selection 2 send GPTC with ms 4; in every case here ms is twice
            // the selection: 3 gives 6, and 1 gives 2 in the friends test.
            Do("call DashBoard SelectMode PRACTICE", "call DashBoard SelectGameType Point");
            Assert.Equal(Vector3.one, Scale("ChooseTableBg"));
            Assert.Equal(Vector3.one, Scale("SelectGameTypePoint"));
            Do("call SelectGame NumberOfPlayerSelection 2");
            Asked("GPTC", "{'mode':'practice','ms':4}");
            Server("GPTC", "[{'cpp':0.5,'_id':'c1'},{'cpp':1,'_id':'c2'},{'cpp':5,'_id':'c3'}]");
            // The slider gets one point marker per category, in the reply's order.
            Assert.Equal(new[] { "0.5", "1", "5" }, Obj("SliderBackground").GetComponentsInChildren<PointFinder>().Select(p => p.ValueTxt.text));
            Assert.Equal("Point value", Shown("TypePointRummyValuetxt"));
            // Three plus steps and one minus step from the start, followed by ChooseTable 2, end
            // on the category with cpp 1, c2. PlayNow then joins it with FTAJ and the cyan theme.
            Do("call SelectGame PlusValue", "call SelectGame PlusValue", "call SelectGame PlusValue", "call SelectGame MinusValue", "call SelectGame ChooseTable 2", "call SelectGame PlayNow");
            Assert.Equal("1", Shown("PointValueRstxt"));
            Asked("FTAJ", "{'theme':'cyan','catid':'c2'}");
            // For pool, the GPTCL reply lists the fees, and PlayerSelectionOfPool 2 joins with pt
            // 201 and the first category, p1.
            Do("call DashBoard SelectGameType Pool", "call SelectGame NumberOfPlayerSelection 3");
            Server("GPTCL", "[{'fee':10,'_id':'p1'},{'fee':50,'_id':'p2'}]");
            Do("call SelectGame PlayerSelectionOfPool 2", "call SelectGame PlayNow");
            Asked("GPTCL", "{'mode':'practice','ms':6}");
            Asked("FTAJPM", "{'theme':'cyan','pt':201,'catid':'p1'}");
            // Deals and raise ask for nothing and join nothing.
            int before = Sent.Length;
            Do("call DashBoard SelectGameType Deal", "call SelectGame NumberOfPlayerSelection 1", "call SelectGame PlayerSelectionOfDeals 2", "call SelectGame PlayNow");
            Assert.Equal(before, Sent.Length);

            // Cash points open an info popup after PlayNow, whose countdown starts at 8 s. The
            // point value of 10 comes from the first category, and 6 players follow from selection
            // 3.
            Do("call DashBoard SelectMode CASH", "call DashBoard SelectGameType Point", "call SelectGame NumberOfPlayerSelection 3");
            Server("GPTC", "[{'cpp':10,'_id':'k1'},{'cpp':25,'_id':'k2'}]");
            Do("call SelectGame PlayNow", "wait 3");
            Assert.Equal("Entry Fees", Shown("TypePointRummyValuetxt"));
            Assert.Equal(new[] { "Points Rummy", "10", "6", "You have 8 second(s) to confirm" },
                new[] { "NameValue", "PointvalueGameInfo", "MaxPlayerValueGameInfo", "GameinfoTimertxt" }.Select(Shown));
            // When the countdown runs out (3 s + 7.5 s), the join goes out by itself as FTAJC with
            // the first category, k1.
            Do("wait 7.5");
            Asked("FTAJC", "{'theme':'cyan','catid':'k1'}");
            // Cancelling a second countdown sends no join: there is still one FTAJC after 11 s,
            // and the popup is hidden.
            Do("call SelectGame PlayNow", "call SelectGame GameInfoCancelBtn", "wait 11");
            Assert.Single(Sent.Split('\n'), l => l.Contains("FTAJC"));
            Assert.Equal(Vector3.zero, Scale("GameInformationPopUp"));

            // A practice table's answer brings up a practice table, not a cash one.
            Do("call DashBoard SelectMode PRACTICE");
            // Here seat 0 holds the user, unlike the reply in R1.
            Server("FTAJ", "{'_id':'tp1','table_name':'Points Rummy','theme':'cyan','bv':'1','tst':'','pi':[{'si':0,'uid':'7','un':'Meera','pp':'1','Chips':'500','totalCash':'100','s':'playing','dps':'0','tdps':'0','secTime':'20'},{}]}");
            Do("wait 1");
            Assert.Equal(("Rummy", GameMode.PRACTICE), (Scenes.Current, Get(GlobalClass.Inst, "gameMode")));
        }

        [Fact]
        public void R20_AFriendsPoolTableIsCreatedAndTheTableSceneSeatsMe()
        {
            Lobby();
            // Play-with-friend with selection 1 asks for cash pool categories with ms 2.
            Do("call DashBoard SelectMode PLAYWITHFRIEND", "call DashBoard SelectGameType Pool", "call SelectGame NumberOfPlayerSelection 1");
            Asked("GPTCL", "{'mode':'cash','ms':2}");
            Server("GPTCL", "[{'fee':10,'_id':'p1'},{'fee':50,'_id':'p2'}]");
            // SliderUp and PlusValue move to the second category, p2, which the info popup names
            // "Pool Rummy - 101".
            Do("call SelectGame SliderUp", "call SelectGame PlusValue", "call SelectGame PlayNow");
            Assert.Equal("Pool Rummy - 101", Shown("NameValue"));
            // Confirming, then waiting 11 s, sends CPT exactly once.
            Do("call SelectGame GameInfoPlayNowBtn", "wait 11");
            Assert.Single(Sent.Split('\n'), l => l.Contains(Q("'en':'CPT'")));
            Asked("CPT", "{'gt':'Pool','catid':'p2','theme':'red','pt':'101'}");
            // A CPT reply with the user in seat 0 loads the table scene in friends mode, with pool
            // type, the user first and the type text shown.
            Server("CPT", "{'_id':'tb7','table_name':'Pool Rummy','theme':'red','bv':'50','tst':'','pt':'101','private':'1','creator':'7'," +
                "'pi':[{'si':0,'uid':'7','un':'Meera','pp':'1','Chips':'500','totalCash':'100','s':'playing','dps':'0','tdps':'0','secTime':'20'},{}]}");
            Do("wait 1");
            Assert.Equal("Rummy", Scenes.Current);
            Assert.Equal(TypeOfRummy.POOL_RUMMY, Get(GlobalClass.Inst, "typeOfRummy"));
            Assert.Equal(GameMode.PLAYWITHFRIEND, Get(GlobalClass.Inst, "gameMode"));
            Assert.Equal("Meera", global::Player.TextOf(PlayerController.Inst.playerList[0].UserName));
            Assert.Equal("Pool Rummy", global::Player.TextOf(PlayingUI.Inst.RummyTypeTxt));
        }

        [Fact]
        public void R21_TheRaiseRummyPopupOpensWithItsValuesAndCloses()
        {
            Lobby();
            // Choosing Raise opens its popup at full scale; XDelerTurn is expected to hold exactly
            // these three texts, in this order.
            Do("call DashBoard SelectGameType Raise");
            var popup = Obj("SelectGameTypeRaise").GetComponent<RaiseRummy>();
            Assert.Equal(Vector3.one, popup.transform.localScale);
            Assert.Equal(new[] { "StartPointValueRstxt", "MaxPointValueRstxt", "InstructionValuetxt" }, popup.XDelerTurn.Select(t => t.name));
            Do("call RaiseRummy PlayNow", "call RaiseRummy ClosePopup");
            Assert.Equal(Vector3.zero, popup.transform.localScale);
        }

        [Fact]
        public void R22_TheWebViewOpensUnderItsHeaderAndCloses()
        {
            Lobby();
            // Without Android, the web view opens and closes inside the scene and prints no native
            // line.
            Do("call WebViewLoad PrivacyPolicies");
            Assert.Equal("Privacy Policy", Shown("HeaderTxt"));
            Assert.Equal(Vector3.one, Scale("webPanel"));
            Do("call WebViewLoad CloseWebView");
            Assert.Equal(Vector3.zero, Scale("webPanel"));
            Assert.DoesNotContain("native:", Printed);
            // A second Lobby starts an Android run. OpenPdf shows the Rules header, both pages
            // then go through showWebView, and closing calls closeWebView.
            Lobby(android: true);
            Do("call WebViewLoad OpenPdf");
            Assert.Equal("Rules", Shown("HeaderTxt"));
            Do("call Setting PrivacyPolicies", "call WebViewLoad CloseWebView");
            Assert.Contains("native: showWebView https://docs.google.com/gview?embedded=true&url=https://www.tutorialspoint.com/android/android_tutorial.pdf 1770 150", Printed);
            Assert.Contains("native: showWebView https://www.cardportal.example/privacy-policy.html 1770 150", Printed);
            Assert.Contains("native: closeWebView", Printed);
        }

        [Fact]
        public void R23_TheCalendarTurnsMonthsAndYearsAndPutsThePickedDayInItsField()
        {
            Lobby();
            var calendar = CalendarController.Inst;
            // One month forward, then one year forward: the calendar shows today moved by both.
            Do("call CalendarController ShowCalander", "call CalendarController MonthNext", "call CalendarController YearNext");
            var shown = DateTime.Now.AddMonths(1).AddYears(1);
            Assert.Equal(shown.Year.ToString(), calendar._yearNumText.text);
            Assert.Equal("/" + shown.Month.ToString("00") + "/" + shown.Year, calendar._monthNumText.text);
            var first = new DateTime(shown.Year, shown.Month, 1);
            var cells = calendar._dateItems.Where(c => c.activeSelf).ToList();
            // The active cells are the month's days, so 30 for a 30-day month.
            Assert.Equal(DateTime.DaysInMonth(shown.Year, shown.Month), cells.Count);
            // The first active cell's index is the weekday of the 1st, with Sunday as 0: a month
            // that starts on a Wednesday begins at cell 3.
            Assert.Equal((int)first.DayOfWeek, calendar._dateItems.IndexOf(cells[0]));
            // Forty-two cells make six rows of seven.
            Assert.Equal(42, calendar._dateItems.Count);
            // The picker steps back a year and a month, landing on today's month again, so
            // DateTime.Now is passed.
            string picked = PickDateOfBirth(DateTime.Now);
            // The picked text goes into the target field, the panel closes and the date
            // placeholder is hidden.
            Assert.Equal(picked, calendar._target.text);
            Assert.False(calendar._calendarPanel.activeSelf);
            Assert.Equal(Vector3.zero, Scale("DateOfBirthinputsPlaceholder"));
        }

        [Fact]
        public void R24_LeaderboardRowsAndThePopupCanvasesOnTheirSortingLayer()
        {
            Lobby();
            // Every canvas in SetSortingOrder's list must be on the popups sorting layer;
            // Assert.All also passes on an empty list.
            Assert.All(Obj("SortingOrder").GetComponent<SetSortingOrder>().canvasesRef, c => Assert.Equal("popups", c.sortingLayerName));
            Server("LB", "{'resp':" + Ranking + "}");
            // The first three ranks get gold, silver and bronze trophies; the fourth has no
            // sprite, and its icon is hidden.
            Assert.Equal(new[] { "trophy_gold", "trophy_silver", "trophy_bronze", null }, Rows.Select(r => r.Trophie.sprite?.name));
            Assert.Equal(Vector3.zero, Rows[3].transform.Find("TrophieIcon").localScale);
            // Row backgrounds alternate, starting with line_01.
            Assert.Equal(new[] { "line_01", "line_02", "line_01", "line_02" }, Rows.Select(r => r.GetComponent<Image>().sprite.name));
            // ProfileURL holds the full URL built from the row's relative picture path.
            Assert.Equal(new[] { "Gold", "32", "http://127.0.0.1:3000/avatar/7.png" }, new[] { Rows[0].ClubIconTxt.text, Rows[1].UserRstxt.text, Rows[1].ProfileURL });
        }

        [Fact]
        public void R25_TheLooseComponentsScrollAndFollow()
        {
            Lobby();
            // The tower object appears in the output once the lobby starts.
            Assert.Contains("tower1 (UnityEngine.GameObject)", Printed);
            // The follower must be at the tower's new position within a second.
            Obj("tower1").transform.position = new Vector3(-1f, 2f, 0f);
            Do("wait 1");
            Assert.Equal(new Vector3(-1f, 2f, 0f), Obj("TowerFollower").transform.position);
            // The background's texture offset grows by 0.1 over 2 s, compared to three decimal
            // places.
            float offset = Obj("ScrollingBackground").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x;
            Do("wait 2");
            Assert.Equal(offset + 0.1f, Obj("ScrollingBackground").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 3);
        }

        // ---- the rules the lobby computes ---------------------------------------------------------------------

        [Theory]
        [InlineData("IsValidEmail", "meera@mail.com", true)]
        [InlineData("IsValidEmail", "meera@mail", false)]
        [InlineData("IsMobileNumberAlso", "+919876543210", true)]
        [InlineData("IsMobileNumberAlso", "987654321", false)]
        [InlineData("IsValidPass", "abcd1234", true)]
        [InlineData("IsValidPass", "abc1234", false)]
        [InlineData("IsValidOtp", "123456", true)]
        [InlineData("IsValidOtp", "12345", false)]
        [InlineData("IsValidPanCardNumer", "abcde1234f", true)]
        [InlineData("IsValidPanCardNumer", "ABCD12345F", false)]
        public void C1_TheInputChecks(string check, string input, bool valid)
        {
            // Each check is a static, non-public method of GlobalClass found by name. Paired
            // cases: an eight-character password passes and a seven-character one fails, a
            // six-digit OTP passes and a five-digit one fails, a +91 mobile passes and nine digits
            // fail, and a lowercase PAN of five letters, four digits and a letter passes while
            // four leading letters fail.
            var method = typeof(GlobalClass).GetMethod(check, BindingFlags.Static | BindingFlags.NonPublic);
            Assert.Equal(valid, method.Invoke(null, new object[] { input }));
        }

        [Theory]
        [InlineData(0, "Today,Day 2,Day 3,Day 4,Day 5,Day 6,Day 7", "0,disable1,disable2,disable3,disable4,disable5,disable6", 0)]
        [InlineData(3, "Day 1,Day 2,Day 3,Today,Day 5,Day 6,Day 7", "0,1,2,3,disable4,disable5,disable6", 3)]
        [InlineData(7, "Day 1,Day 2,Day 3,Day 4,Day 5,Day 6,Day 7", "0,1,2,3,4,5,6", -1)]
        public void C2_TheDailyBonusDayStates(int dbc, string labels, string icons, int claimable)
        {
            Lobby();
            // Only dbc changes. Today's label sits on day index dbc; with dbc 7 no day reads
            // Today, and FindIndex returns -1.
            Server("CFDB", Calendar.Replace("'dbc':2", "'dbc':" + dbc));
            var days = Enumerable.Range(0, 7).Select(Day).ToList();
            Assert.Equal(labels, string.Join(",", days.Select(d => global::Player.TextOf(d.Find("Daytxt").gameObject))));
            // Days up to and including index dbc show their index as the icon name, and later days
            // show disable plus their index.
            Assert.Equal(icons, string.Join(",", days.Select(d => d.Find("DayIcon").GetComponent<Image>().sprite.name)));
            Assert.Equal(claimable, days.FindIndex(d => d.Find("ClaimBtn").GetComponent<Button>().interactable));
            // The claimed background shows on dbc days, capped at the seven days there are.
            Assert.Equal(Math.Min(dbc, 7), days.Count(d => d.Find("ClaimBg").localScale == Vector3.one));
        }

        [Theory]
        [InlineData(0, 0f)]
        [InlineData(3, 96f)]
        [InlineData(7, 224f)]
        public void C3_TheWheelStopsSevenTurnsOnPlusThirtyTwoDegreesASlot(int result, float angle)
        {
            Lobby();
            // Only result changes; the wheel must stop at result × 32 degrees, so 3 gives 96 and 7
            // gives 224.
            Server("CDB", Wheel.Replace("'result':3", "'result':" + result));
            Do("call DailyBonusSpinner SpinnerBtu", "wait 7.5");
            // DeltaAngle gives the signed difference between -180 and 180, so whole turns and the
            // 0/360 wrap do not matter; precision 1 rounds both values to one decimal.
            Assert.Equal(0f, Mathf.DeltaAngle(Obj("Spinner").transform.eulerAngles.z, angle), 1);
            Asked("GSR", "{'result':" + result + "}");
        }

        [Theory]
        [InlineData(999, "999")]
        [InlineData(12.346, "12.35")]
        [InlineData(12345, "12.3K")]
        [InlineData(99999, "99.9K")]
        [InlineData(1234567, "12.3L")]
        [InlineData(250000000, "25Cr")]
        public void C4_MoneyIsCutToOneDecimalOfThousandsLakhsOrCrores(double amount, string shown)
        {
            Lobby();
            // GetFormatedValue is a non-public instance method called on the live game manager.
            // Amounts below a thousand keep two decimals, rounded (12.346 gives 12.35). Thousands,
            // lakhs (100000) and crores (10000000) are cut, not rounded, to one decimal: 99999
            // gives 99.9K rather than 100.0K, and 250000000 / 10000000 = 25 shows as 25Cr with no
            // decimal.
            Assert.Equal(shown, (string)typeof(Rummy.GameManager).GetMethod("GetFormatedValue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Rummy.GameManager.Inst, new object[] { amount }));
        }
    }
}
