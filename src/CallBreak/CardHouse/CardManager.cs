using System;
using System.Collections.Generic;
using System.Linq;
using CallBreak.GamePlay;
using CallBreak.Global;
using CallBreak.States;
using UnityEngine;
using UnityEngine.UI;

namespace CallBreak.CardHouse
{
    /// <summary>
    /// Makes the card objects: this player's hand from SHOW_MY_CARDS, and single face-up cards for
    /// other seats' throws. A card name is a suit letter (S, C, H, D), a space and the rank as
    /// CardNumber counts it (2 to 14, the Ace 14), e.g. "S 14" or "H 2", as the rejoin's "U 0"
    /// (no card) is written. Also holds the seat layouts: AllPlayerInfo[0] for two seats, [1] for four.
    /// </summary>
    public class CardManager : MonoBehaviour
    {
        public static CardManager Instance;

        public PLayerSetup[] AllPlayerInfo;

        [SerializeField] private GameObject cardPrefab;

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

        /// <summary>
        /// Deals the stored cards into the hand, sorted by suit and then from high to low.
        /// </summary>
        internal void CardGenerate()
        {
            List<string> cards = EventManager.Instance.showMyCards.data.cards
                .OrderBy(card => GetSuit(card))
                .ThenByDescending(card => GetNumber(card))
                .ToList();

            for (int i = 0; i < cards.Count; i++)
            {
                GameObject cardObj = Instantiate(cardPrefab, BoardController.Instance.horizontalLayoutGroup.transform);
                CardController card = cardObj.GetComponent<CardController>();
                SetCard(card, cards[i]);
                GameController.Instance.ThisPlayer.CardsforPlayer.Add(card);
            }

            if (!CallbackTarget.Instance.IsRejoined)
            {
                GameController.Instance.PlaySound(SoundType.SoundState.ShowMyCards);
            }
            StartCoroutine(BoardController.Instance.horizonatalLayoutGroupOnOff());
        }

        /// <summary>
        /// A face-up card on the board, outside the hand.
        /// </summary>
        internal CardController GenerateAndReturnCard(string cardName)
        {
            GameObject cardObj = Instantiate(cardPrefab, BoardController.Instance.transform);
            CardController card = cardObj.GetComponent<CardController>();
            SetCard(card, cardName);
            return card;
        }

        /// <summary>
        /// Removes every card object still in the hand.
        /// </summary>
        internal void ResetMyCardsWhenReconnect()
        {
            Transform hand = BoardController.Instance.horizontalLayoutGroup.transform;
            for (int i = 0; i < hand.childCount; i++)
            {
                Destroy(hand.GetChild(i).gameObject);
            }
        }

        private void SetCard(CardController card, string cardName)
        {
            CardSuit suit = GetSuit(cardName);
            card.myCardName = cardName;
            card.CardType = suit.ToString();
            card.CardNumber = GetNumber(cardName);
            card.name = card.CardType + card.CardNumber;
            card.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(GetSuitTag(suit) + "/" + cardName);
        }

        private CardSuit GetSuit(string cardName)
        {
            switch (cardName[0])
            {
                case 'S': return CardSuit.Spade;
                case 'C': return CardSuit.Club;
                case 'H': return CardSuit.Heart;
                case 'D': return CardSuit.Diamond;
                default: throw new ArgumentException("Unknown card " + cardName);
            }
        }

        private int GetNumber(string cardName)
        {
            return int.Parse(cardName.Split(' ')[1]);
        }

        private string GetSuitTag(CardSuit suit)
        {
            switch (suit)
            {
                case CardSuit.Spade: return GlobalDatas.SpadeTAG;
                case CardSuit.Club: return GlobalDatas.ClubTAG;
                case CardSuit.Heart: return GlobalDatas.HeartTAG;
                default: return GlobalDatas.DiamondTAG;
            }
        }
    }
}
