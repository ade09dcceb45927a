/*
 * Shows the opponent's name: whenever GameManager raises OpponentInfoEvent, it copies
 * GetSecondUser into the text and logs the image's sprite. Subscribing in Awake keeps it listening
 * while inactive, and OnDestroy drops the static subscription.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace Jalvatix
{
    public class OpponentInfo : MonoBehaviour
    {
        [SerializeField] TextMeshProUGUI opponentName;
        [SerializeField] Image opponentImage;
        void Awake()
        {
            GameManager.OpponentInfoEvent += GameManager_OpponentInfoEvent;
        }

        void GameManager_OpponentInfoEvent()
        {
            opponentName.text = GameManager.gameManagerInstanance.GetSecondUser();
            Debug.Log(opponentImage.sprite);
        }

        void OnDestroy()
        {
            GameManager.OpponentInfoEvent -= GameManager_OpponentInfoEvent;
        }

    }
}
