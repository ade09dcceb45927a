/*
 * Editor-created asset that pairs a card's name, suit and number with the sprite shown for it.
 */
using UnityEngine;
using CallBreak.States;

namespace CallBreak.GameData
{
    [CreateAssetMenu(fileName = "Card", menuName = "CardData")]
    public class CardData : ScriptableObject
    {
        public string cardName;
        public CardSuit cardSuit;
        public CardNumber cardNumber;
        public Sprite cardImage;
    }

}
