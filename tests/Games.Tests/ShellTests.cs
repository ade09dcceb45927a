using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
    /// <summary>Runs the player from the repository root with its output captured.</summary>
    public abstract class PlayerTest : IDisposable
    {
        /// <summary>
        /// Tests read this buffer through Printed and empty it between phases with
        /// GetStringBuilder().Clear().
        /// </summary>
        protected readonly StringWriter Output = new StringWriter();

        protected PlayerTest()
        {
            // Relative data paths such as "player/data/ludo.json" resolve against this root.
            Environment.CurrentDirectory = Root();
            Engine.Out = Output;
        }

        /// <summary>The repository root, two folders above this source file.</summary>
        static string Root([CallerFilePath] string source = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));

        /// <summary>
        /// For example, "ludo" becomes "player/data/ludo.json".
        /// </summary>
        protected Player Start(string game, bool android = false) => new Player("player/data/" + game + ".json", android);

        protected string Printed => Output.ToString();

        /// <summary>
        /// Later tests do not write into this instance's buffer after it is disposed.
        /// </summary>
        public void Dispose() => Engine.Out = Console.Out;
    }

    public class ShellTests : PlayerTest
    {
        [Fact]
        public void S1_IosDataLoadsTheSceneAndStartsTheSocketHalfASecondLater()
        {
            Engine.Reset();
            GameScenes.RegisterAll();
            Scenes.Load(GameScenes.Shell);
            // One frame runs in the shell before the iOS data arrives through OnCallFromSwift.
            Engine.Frame();
            CallbackTarget.Instance.OnCallFromSwift(File.ReadAllText("player/data/ludo.json"));
            // At 0.4 s the scene and user id are already set, but no request has been printed yet.
            Engine.Run(0.4f);
            Assert.Equal("Ludo", Scenes.Current);
            Assert.Equal("101", CallbackTarget.Instance.signUpData.user_id);
            Assert.DoesNotContain("client: req", Printed);
            // By 0.7 s in total SIGNUP has been sent, which places the delay between those two
            // checks.
            Engine.Run(0.3f);
            Assert.Contains("\"en\":\"SIGNUP\"", Printed);
        }

        [Fact]
        public void S2_AndroidDataComesFromTheIntentAndWithoutItNothingHappens()
        {
            Start("callbreak", android: true);
            Assert.Equal("Callbreak", Scenes.Current);
            Assert.Equal("Callbreak", CallbackTarget.Instance.signUpData.game_type_name);
            Assert.Contains("SIGNUP", Printed);

            // Second phase: a fresh engine with the shell loaded and no Android data; after a
            // second there is no client output and the scene stays put.
            Engine.Reset();
            Output.GetStringBuilder().Clear();
            GameScenes.RegisterAll();
            Scenes.Load(GameScenes.Shell);
            Engine.Run(1f);
            Assert.Equal(GameScenes.Shell, Scenes.Current);
            Assert.DoesNotContain("client:", Printed);
        }

        [Fact]
        public void S3_CallbackTargetSurvivesTheSceneAndASecondCopyDestroysItself()
        {
            Start("ludo");
            var first = CallbackTarget.Instance;
            Assert.True(first);
            Assert.False(UnityEngine.Object.FindObjectOfType<FrameRateSetter>());
            // Reloading scene 0 must keep the same instance and leave exactly one CallbackTarget
            // among all objects.
            SceneManager.LoadScene(0);
            Engine.Run(0.1f);
            Assert.Same(first, CallbackTarget.Instance);
            Assert.Single(Runtime.Objects.SelectMany(g => g.GetComponents<CallbackTarget>()));
        }

        [Theory]
        [InlineData("ludo", "client: req {\"en\":\"SIGNUP\"")]
        [InlineData("pointgame", "client: req {\"en\":\"SIGNUP\"")]
        [InlineData("callbreak", "client: req {\"en\":\"SIGNUP\"")]
        [InlineData("jalvatix", "client: request")]
        public void S4_TheSocketStartedMatchesTheGameType(string game, string signUp)
        {
            Start(game);
            Assert.Contains(signUp, Printed);
        }

        [Fact]
        public void S4_RummyConnectsThroughItsConfig()
        {
            Start("rummy");
            Assert.Equal("Rummy", Scenes.Current);
            Assert.Contains("Play Rummy", Printed);
            Assert.Equal(Rummy.SocketState.Open, Rummy.SocketHendler.Inst.socketState);
        }

        [Fact]
        public void S5_ExitOpensTheLoadingScreenAndOnAndroidHandsBackToTheNativeApp()
        {
            var player = Start("ludo", android: true);
            player.Command("call CallbackTarget OnClickExit");
            // On Android, exit shows the loading screen at full scale with no tweens pending, asks
            // the native side to close Unity and stops the player.
            Assert.Equal(Vector3.one, LudoLoading.Inst.transform.localScale);
            Assert.Empty(iTween.tweens);
            Assert.Contains("callJavaMethod closeUnity", Printed);
            Assert.False(player.Running);

            player = Start("ludo");
            player.Command("call CallbackTarget OnClickExit");
            Assert.True(player.Running);
            // On iOS the player keeps running, and new data sent after exit starts the game again.
            Assert.Contains("Exit => 123", Printed);
            Output.GetStringBuilder().Clear();
            CallbackTarget.Instance.OnCallFromSwift(File.ReadAllText("player/data/ludo.json"));
            Engine.Run(1f);
            Assert.Equal("Ludo", Scenes.Current);
            Assert.Contains("client: req {\"en\":\"SIGNUP\"", Printed);
        }

        [Fact]
        public void S6_SixtyFramesASecondAndOneKeptCopy()
        {
            Engine.Reset();
            GameScenes.RegisterAll();
            Scenes.Load(GameScenes.Shell);
            // The 60 fps target is already set before the first frame.
            Assert.Equal(60, Application.targetFrameRate);
            var second = new GameObject("DontDestroyOnLoad").AddComponent<DontDestroyOnLoad>();
            Engine.Frame();
            // Destroyed components compare as false, so after one frame the extra copy is gone and
            // only one remains.
            Assert.False(second);
            Assert.Single(Runtime.Objects.SelectMany(g => g.GetComponents<DontDestroyOnLoad>()));
        }
    }
}
