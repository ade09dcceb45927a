/*
 * Receives launch data from the host app, either from an Android intent extra read at Start or
 * through OnCallFromSwift, and parses it into signUpData. It then loads the asset bundle at
 * asset_path and opens that bundle's first scene. Half a second later it connects the socket
 * chosen by game_type_name. OnClickExit shows the matching loading screen, clears tweens and, on
 * Android, asks the host activity to close Unity. Instance survives scene loads, and a second copy
 * destroys its object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using BestHTTP;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class CallbackTarget : MonoBehaviour
{
    public static CallbackTarget Instance;
    public string AssetName;
    public AssetBundle bundle;
    public string userData;
    public SignUpData signUpData;

    #region ANDROID/iOS - CALLS

    internal bool IsMinimize;
    internal bool IsRejoined;

    #endregion

    private void Awake()
    {
        Input.multiTouchEnabled = false;

        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        Debug.Log("Start");
        getIntentData();
    }

    public void OnCallFromSwift(string data)
    {
        userData = data;

        Debug.Log(" <<< CallbackTarget :: OnCallFromSwift >>> " + data);
        // Malformed JSON throws here, and the bundle load that follows needs asset_path in the
        // message.
        signUpData = JsonConvert.DeserializeObject<SignUpData>(data);
        CallBackMethod(signUpData.asset_path);
        SendBackMessage();
    }

    public void SendBackMessage()
    {
        Debug.Log("User Data => " + userData);
    }

    public void OnClickExit()
    {
        Screen.orientation = ScreenOrientation.Portrait;

        // The loading screen is picked by game_type_name, and any name other than Callbreak or
        // Rummy gets the Ludo loading screen.
        if (signUpData.game_type_name == "Callbreak")
        {
            CallBreak.GamePlay.CallbreakLoading.Instance.OpenLoadingScreen();
        }
        else if (signUpData.game_type_name == "Rummy")
        {
            Rummy.SocketHendler.Inst.IsRummyOpen = false;
            Rummy.PreLoader.Inst.StartPreLoader();
        }
        else
        {
            LudoLoading.Inst.OpenLoadingScreen();
        }

        // Both tween libraries are cleared, so no running tween keeps acting on objects of the
        // closing game.
        DG.Tweening.DOTween.Clear();
        iTween.tweens.Clear();

        // On iOS only a log line is written; only Android calls back into the host activity.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.LogError("OnExitClick closeUnity");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            CallIntentOnExit();
        }
        Debug.Log("Exit => " + 123);
    }

    public void CallBackMethod(string filePath)
    {
        Debug.Log(" <-- CallBackMethod Is Called --> " + filePath);
        Debug.Log("Application.dataPath " + Application.dataPath);
        Debug.Log("Application.persistentDataPath " + Application.persistentDataPath);

        // A null path does nothing, so no scene loads and no socket connects.
        if (filePath != null)
        {
            // Loads the whole bundle from the downloaded path and keeps it in the bundle field; the
            // bundle of an earlier start is unloaded first, so the same bundle can load again.
            if (bundle != null)
            {
                bundle.Unload(false);
            }
            bundle = AssetBundle.LoadFromFile(filePath);
            var asstName = bundle.GetAllAssetNames();
            var sceneName = bundle.GetAllScenePaths();

            Debug.Log(asstName.Length);
            for (int i = 0; i < asstName.Length; i++)
            {
                Debug.Log(string.Format("{0}", i) + asstName[i]);
            }

            // Only the first scene path is opened, and a bundle that holds no scenes makes this
            // index throw.
            LoadScene(sceneName[0]);
        }
    }

    private void LoadScene(string sceneName)
    {
        Debug.Log("Scene Name => " + sceneName);
        SceneManager.LoadScene(sceneName);
        // Invoke finds SocketConnection by its name half a second later, so renaming that method
        // breaks the call without a compile error.
        Invoke("SocketConnection", 0.5f);
    }

    private void SocketConnection()
    {
        Debug.Log("SocketConnection");

        // Each game type has its own socket class; Rummy connects nowhere from here, and Jalvatix
        // takes no URL.
        if (signUpData.game_type_name == "Callbreak")
        {
            CallBreak.Socket.SocketConnection.Instance.SocketConnectionStart(signUpData.socketURL);
        }
        else if (signUpData.game_type_name == "Rummy")
        {
            Debug.Log("Play Rummy");
        }
        else if (signUpData.game_type_name == "Jalvatix")
        {
            Jalvatix.Socket.SocketConnection.Instance.ConnectToSocket();
        }
        else
        {
            // Any game type not named above uses Socket_Connection with the given URL.
            Socket_Connection.Instance.SocketConnectionStart(signUpData.socketURL);
        }
    }

    /// <summary>
    /// Calls callJavaMethod on the current Android activity with the argument closeUnity; the host
    /// activity must define that method.
    /// </summary>
    private void CallIntentOnExit()
    {
        var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("callJavaMethod", "closeUnity");
    }

    void getIntentData()
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        CreatePushClass(UnityPlayer);

    }


    /// <summary>
    /// The bundle load runs only when the intent has extras, and the userData extra is parsed into
    /// signUpData the same way as in OnCallFromSwift.
    /// </summary>
    public void CreatePushClass(AndroidJavaClass UnityPlayer)
    {
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject intent = currentActivity.Call<AndroidJavaObject>("getIntent");
        AndroidJavaObject extras = GetExtras(intent);

        if (extras != null)
        {
            string userData = GetProperty(extras, "userData");
            signUpData = JsonConvert.DeserializeObject<SignUpData>(userData);
            CallBackMethod(signUpData.asset_path);

            Debug.Log("CreatePushClass UserData => " + userData);
        }
    }

    /// <summary>
    /// Returns null when getExtras throws, and CreatePushClass treats that as a launch without
    /// data.
    /// </summary>
    AndroidJavaObject GetExtras(AndroidJavaObject intent)
    {
        AndroidJavaObject extras = null;

        try
        {
            extras = intent.Call<AndroidJavaObject>("getExtras");
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
        return extras;
    }

    /// <summary>
    /// Exceptions from getString are logged, and the starting empty string is returned in their
    /// place.
    /// </summary>
    string GetProperty(AndroidJavaObject extras, String name)
    {
        string stringExtra = string.Empty;
        try
        {
            stringExtra = extras.Call<string>("getString", name);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
        return stringExtra;
    }
}
