/*
 * Plays the opening deal animation for a rummy hand. Card-back copies fly from the deck object to
 * each seated player, then the thirteen card slots of userList[0] are covered with backs that turn
 * and vanish one by one. StartCardDistribution drives the sequence: it starts the deal, waits two
 * seconds, then starts the reveal. Every copy is built from the "CardBack" prefab with the
 * card-back sprite that GameModeManager picks for the current variant, so that sprite must be
 * chosen before dealing begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Rummy
{
    public class CardAnimationController : MonoBehaviour
    {
        public static CardAnimationController Inst;

        private void Awake()
        {
            Inst = this;
        }

        internal IEnumerator StartCardDistribution()
        {
            StartCoroutine(StartCardDealing());
            yield return new WaitForSeconds(2f);
            // The deal tweens run for two seconds, so the reveal begins about when the flying
            // cards arrive; the reveal covers the slots in my13Cards and targets userList[0].
            StartCoroutine(ShowCardAnimationForUser(ITLIONGC.Inst.cardBunch, ITLIONGC.Inst.userList[0]));
        }

        internal IEnumerator StartCardDealing()
        {
            // Centres the close card horizontally by setting x to 0 and keeping its y and z.
            PlayerController.Inst.closeCard.GetComponent<RectTransform>().localPosition = new Vector3(0, PlayerController.Inst.closeCard.GetComponent<RectTransform>().localPosition.y, PlayerController.Inst.closeCard.GetComponent<RectTransform>().localPosition.z);
            CardManager.Inst.ShowCloseDeck(Vector3.one);
            // Only seats whose status is Allowed get cards, and each seat's coroutine runs
            // alongside the others without being awaited.
            for (int i = 0; i < ITLIONGC.Inst.userList.Count; i++)
            {
                if (ITLIONGC.Inst.userList[i].GetComponent<Player>()._seatStatus.Equals(SeatStatus.Allowed))
                {
                    StartCoroutine(dealingCardAnimation(ITLIONGC.Inst.cardBunch, ITLIONGC.Inst.userList[i]));
                }
            }
            yield return new WaitForSeconds(0f);
        }

        private IEnumerator dealingCardAnimation(GameObject startPos, GameObject targetPos)
        {
            print("<Color=yellow>in th Dealing>>>>>></Color>");

            // Thirteen cards per seat, spawned 0.1 s apart, so spawning takes about 1.3 s per
            // seat.
            for (int i = 0; i < 13; i++)
            {
                GameObject cardRect = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "CardBack"));
                Sprite playingCard = GameModeManager.Inst.CardBackImg;
                cardRect.GetComponent<Image>().sprite = playingCard;
                cardRect.name = "dealCardPrefab";
                cardRect.tag = "dealCardPrefab";
                cardRect.transform.SetParent(startPos.transform, false);
                Vector3 targetTrans = targetPos.transform.position;
                iTween.ScaleTo(cardRect.gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 3f, "easetype", iTween.EaseType.easeOutElastic));
                // Set after parenting so each copy starts at the deck's world position.
                cardRect.transform.position = startPos.transform.position;
                iTween.MoveTo(cardRect.gameObject, iTween.Hash("position", targetTrans, "time", 2f, "easetype", iTween.EaseType.easeOutExpo));

                // Shrinking to zero after half a second hides the card long before Destroy removes
                // it five seconds later.
                iTween.ScaleTo(cardRect.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.1f, "delay", 0.5f));
                RummySoundManager.Inst.OnCard_DistributionSound();

                yield return new WaitForSeconds(0.1f);
                Destroy(cardRect.gameObject, 5f);
            }
            yield return new WaitForSeconds(0f);
        }

        /// <summary>
        /// Holds the reveal copies in my13Cards order, so DestroyOnbject can use one index for both
        /// lists.
        /// </summary>
        internal List<GameObject> cardList = new List<GameObject>();

        internal IEnumerator ShowCardAnimationForUser(GameObject fromPos, GameObject toPos)
        {
            cardList.Clear();
            cardList = new List<GameObject>();
            Vector3 targetTrans = toPos.transform.position;
            Debug.LogError("in the card Back >>" + fromPos.name);
            for (int i = 0; i < 13; i++)
            {
                GameObject cardRect = Instantiate(GameModeManager.Inst.AllPrefabs.Find(x => x.name == "CardBack"));
                cardRect.transform.localScale = Vector3.one;
                Sprite playingCard = GameModeManager.Inst.CardBackImg;
                cardRect.name = "dealCardPrefab";
                cardRect.tag = "dealCardPrefab";
                cardRect.GetComponent<Image>().sprite = playingCard;
                Vector3 card3DPos = ITLIONGC.Inst.my13Cards[i].transform.position;
                cardRect.transform.SetParent(toPos.transform, false);
                // Each copy sits over the real card at the same index, which needs at least 13
                // entries in my13Cards.
                cardRect.transform.position = ITLIONGC.Inst.my13Cards[i].transform.position;
                cardList.Add(cardRect.gameObject);
            }
            // Goes from the last card to the first: on the first pass j is 12 and i is 0. RotateBy
            // counts in full turns, so 0.3 is a 108-degree turn.
            for (int i = 0, j = cardList.Count - 1; j >= 0; i++, j--)
            {
                iTween.RotateBy(cardList[j].gameObject, iTween.Hash("y", .3f, "time", .2f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(DestroyOnbject(j, i));
            }
        }

        /// <summary>
        /// Removes one reveal copy 0.05 s after its turn starts.
        /// </summary>
        IEnumerator DestroyOnbject(int index, int shortingLayer)
        {
            yield return new WaitForSeconds(0.05f);
            Destroy(cardList[index].gameObject);
            if (RummyGS.Inst.StartCarddealanim)
            {
                // Gives real card k the sortingOrder k + 1 (card 0 gets 1, card 12 gets 13), so
                // later cards draw above earlier ones.
                PlayerController.Inst.my13Card[index].GetComponent<Canvas>().sortingOrder = index + 1;
            }
        }
    }
}
