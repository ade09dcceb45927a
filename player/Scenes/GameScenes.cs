// Stands in for the scenes of the asset bundles (and the shell scene, build index 0): each builds what the
// game's scene holds and the code does not create itself. Everything else comes from the inspector fill and
// the open placeholders of the engine stand-in.
using StandIn;
using UnityEngine;

public static partial class GameScenes
{
    public const string Shell = "Shell";

    public static void RegisterAll()
    {
        Scenes.Register(Shell, BuildShell);
        Scenes.Register("Ludo", BuildLudo);
        Scenes.Register("Callbreak", BuildCallbreak);
        Scenes.Register("Rummy", BuildRummy);
        Scenes.Register("Jalvatix", BuildJalvatix);
        Scenes.Register("SplashScreen", BuildRummyLobby);
    }

    /// <summary>A root object named after its component (as the code finds it), holding that component.</summary>
    static T Add<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();

    static void BuildShell()
    {
        Add<CallbackTarget>();
        Add<FrameRateSetter>();
        Add<DontDestroyOnLoad>();
    }
}
