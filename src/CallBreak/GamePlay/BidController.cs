using CallBreak.Socket;
using TMPro;
using UnityEngine;

namespace CallBreak.GamePlay
{
    /// <summary>
    /// The bid panel shown on this player's bid turn. Each bid button calls OnClickBid with its
    /// number; the bid goes to the server and the panel closes.
    /// </summary>
    public class BidController : MonoBehaviour
    {
        public static BidController Instance;

        [SerializeField] private GameObject bidPanel;
        public TextMeshProUGUI timerText;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(this);
            }
        }

        internal void OpenBidScreen()
        {
            bidPanel.SetActive(true);
        }

        internal void CloseBidSelectionScreen()
        {
            bidPanel.SetActive(false);
        }

        public void OnClickBid(int bid)
        {
            SocketConnection.Instance.SendDataToSocket(SocketEventManager.Instance.UserBid(bid, EventManager.Instance.signup.userData._id, GameController.Instance.ThisPlayer.PlayerIndex));
            CloseBidSelectionScreen();
        }
    }
}
