/*
 * Panel that prepares sign-up data and starts the socket connection. SetDataInSignUp builds a
 * SignUpData from the two input fields plus fixed and random values. OnClickDataSend then stores
 * the URL in it, starts SocketConnection and hides the panel.
 */
using CallBreak.GamePlay;
using UnityEngine;
using UnityEngine.UI;

namespace CallBreak.Socket
{
    public class PlayerData : MonoBehaviour
    {
        public static PlayerData Instance;
        
        public InputField no_Of_Spot;
        public InputField totalRound;
        // The server this test panel connects to; the scene points it at the game server.
        [SerializeField] private string socketURL = "http://203.0.113.10:3000";
        private void Awake()
        {
            // Each Awake overwrites Instance, so the last panel to wake wins.
            Instance = this;
        }
        private void Start()
        {
            // Closes the loading screen after 0.5 seconds through Invoke on CallbreakLoading; both
            // fields default to "2".
            CallbreakLoading.Instance.Invoke("CloseLoadingScreen",0.5f);
            totalRound.text = "2"; 
            no_Of_Spot.text = "2";
            totalRound.text = "2";
            no_Of_Spot.text = "2";
        }
        public void OnClickDataSend()
        {
            CallbackTarget.Instance.signUpData.socketURL = socketURL;
            SocketConnection.Instance.SocketConnectionStart(socketURL);
            gameObject.SetActive(false);
        }

        public void SetDataInSignUp()
        {
            CallbreakLoading.Instance.OpenLoadingScreen();
            CallbackTarget.Instance.signUpData = new SignUpData();
            // Integer Random.Range excludes its upper bound, so ids and name suffixes fall between
            // 100 and 9999.
            CallbackTarget.Instance.signUpData.user_id = Random.Range(100,10000).ToString();
            
            CallbackTarget.Instance.signUpData.winning_amount = "30";
            // SocketConnection's connect handler parses no_of_spot and total_round with int.Parse,
            // so these fields must hold whole numbers.
            CallbackTarget.Instance.signUpData.no_of_spot = no_Of_Spot.text;
            CallbackTarget.Instance.signUpData.entry_fee = "15";
            CallbackTarget.Instance.signUpData.user_name = "CB"+Random.Range(100, 10000).ToString();
            CallbackTarget.Instance.signUpData.total_round = totalRound.text;
            CallbackTarget.Instance.signUpData.user_avatar = "avatar15";
            CallbackTarget.Instance.signUpData.utoken = "YOUR_USER_TOKEN";
        }
    }
}
