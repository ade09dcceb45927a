/*
 * Same pattern as OpponentInfo, but for the local player: PlayerInfoEvent copies GetUsername into
 * the name text. OnDestroy unsubscribes, because the static event would otherwise keep reaching
 * this destroyed component.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace Jalvatix
{
    public class PlayerInfo : MonoBehaviour
    {
        [SerializeField] TextMeshProUGUI playerName;
        [SerializeField] Image playerImage;


        void Awake()
        {
            GameManager.PlayerInfoEvent += GameManager_PlayerInfoEvent;
        }

        void GameManager_PlayerInfoEvent()
        {
            playerName.text = GameManager.gameManagerInstanance.GetUsername();
            Debug.Log(playerImage.sprite);
        }

        void OnDestroy()
        {
            GameManager.PlayerInfoEvent -= GameManager_PlayerInfoEvent;
        }

    }
}
