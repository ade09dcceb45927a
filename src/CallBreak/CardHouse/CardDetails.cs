/*
 * Holds a card's name, rank, suit and sprite, and answers Events.GetScript with itself while
 * enabled. When several cards are enabled, invoking that delegate returns the last subscriber's
 * result.
 */
using UnityEngine;
using CallBreak.States;
using CallBreak.MyEvents;
using TMPro;
using UnityEngine.UI;
namespace CallBreak.CardHouse
{
    public class CardDetails : MonoBehaviour
    {
        public string cardName;
        public CardNumber cardNumber;
        public CardSuit cardSuit;
        public Sprite cardImage;
        void OnEnable()
        {
            Events.GetScript += GetScript;
        }
        void OnDisable()
        {
            Events.GetScript -= GetScript;
        }
        CardDetails GetScript()
        {
            return this;
        }
    }
}
