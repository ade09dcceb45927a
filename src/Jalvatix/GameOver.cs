/*
 * Writes the game-over banner into the TextMeshPro text on the same object, rebuilding it every
 * frame from shared game and socket state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Jalvatix.Socket;

namespace Jalvatix
{
    public class GameOver : MonoBehaviour
    {
        
        TextMeshProUGUI text;
        private void Start()
        {
            text = GetComponent <TextMeshProUGUI>();
        }
        private void Update()
        {
            // A normal finish names the winner reported by the socket; otherwise the opponent
            // left.
            if (GameManager.gameManagerInstanance.GetOponentLeft() == false)
            {
                text.text = SocketConnection.Instance.gameover.winner.ToUpper() + " Wins";
            }
            else
            {
                text.text = GameManager.gameManagerInstanance.GetSecondUser().ToUpper() + " Left the Game You Win";
            }
        }
    }
}
