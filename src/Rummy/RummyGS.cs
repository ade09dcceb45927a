// Rummy's hand layout values and card state shared by the table code.
using System.Collections.Generic;
using UnityEngine;

namespace Rummy
{
    /// <summary>
    /// The hand's layout values, the selected cards, and the flags that mark the hand busy while
    /// cards are dealt or laid out.
    /// </summary>
    public class RummyGS : MonoBehaviour
    {
        public static RummyGS Inst;

        /// <summary>Width of the hand row and of one card, in MyCards' anchored units.</summary>
        public float TotalWidth = 1000f;
        public float cardWidth = 100f;

        internal List<CardController> SelectedCard = new List<CardController>();
        /// <summary>True while the cards are being dealt.</summary>
        internal bool StartCarddealanim;
        /// <summary>True while the hand is being laid out; taps and drags wait for it.</summary>
        internal bool CardArranging;

        void Awake()
        {
            Inst = this;
        }

        /// <summary>
        /// The sprite name of a card: its name without the deck, "l-12-0" gives "l-12".
        /// </summary>
        internal string retruncardname(string cardName)
        {
            string[] parts = cardName.Trim('"').Split('-');
            return parts[0] + "-" + parts[1];
        }
    }
}
