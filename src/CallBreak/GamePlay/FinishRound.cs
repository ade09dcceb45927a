/*
 * Builds the score board from a WinnerDeclare's round history and opens it through GameManager's
 * score board popup, with GameController.IsScoreboardShown true while it is up. SetUserData first
 * clears the old board, then adds the names row, one row per round in history order, and the
 * totals row. A pending timed close is the state shared between methods: both reset and close
 * cancel it, so a rebuild or a manual close stops an earlier timer from closing the new board.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

namespace CallBreak.GamePlay
{
    /// <summary>
    /// The score board. One row per round: the round title in child 0 of the row and each seat's
    /// points in child seatIndex + 1, under a row of names and above a row of totals. At the end
    /// of a round (the winner view) it also names the winners with a crown, and closes itself
    /// after the history's timer unless that was the final round.
    /// </summary>
    public class FinishRound : MonoBehaviour
    {
        public static FinishRound Instance;

        [SerializeField] private GameObject scoreBoardObj;
        [SerializeField] private Transform rowParent;
        [SerializeField] private GameObject rowPrefab;
        [SerializeField] private GameObject crown;
        [SerializeField] private TextMeshProUGUI winnerText;

        /// <summary>
        /// A second copy destroys only this component, not its game object, and Instance keeps the
        /// first.
        /// </summary>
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
        /// Listening only while enabled keeps the static HideCrown event from calling a disabled or
        /// destroyed board.
        /// </summary>
        private void OnEnable()
        {
            GameController.HideCrown += HideCrown;
        }

        private void OnDisable()
        {
            GameController.HideCrown -= HideCrown;
        }

        internal void SetUserData(WinnerDeclare winnerDeclare, bool IsWinner)
        {
            ResetScorecardScreen();
            List<RejoinHistory> history = winnerDeclare.data.history;
            // Names and totals come from the last round only, so a seat absent from it gets no
            // name or total cell.
            RejoinHistory lastRound = history[history.Count - 1];

            GameObject names = AddRow("");
            foreach (WinnerDeclareRoundScore score in lastRound.roundScore)
            {
                SetCell(names, score.seatIndex, score.userName);
            }
            foreach (RejoinHistory round in history)
            {
                GameObject row = AddRow(round.title);
                foreach (WinnerDeclareRoundScore score in round.roundScore)
                {
                    SetCell(row, score.seatIndex, score.roundPoint.ToString());
                }
            }
            GameObject totals = AddRow("Total");
            foreach (WinnerDeclareRoundScore score in lastRound.roundScore)
            {
                SetCell(totals, score.seatIndex, score.totalPoint.ToString());
            }

            if (IsWinner)
            {
                winnerText.text = string.Join(", ", lastRound.winner.Select(winner => winner.userName));
                crown.SetActive(true);
                if (!lastRound.finalRoundWinner)
                {
                    // The close runs after timer seconds, for example 5 seconds for a timer of 5,
                    // unless a reset or a manual close cancels it first.
                    Invoke("CloseFinishroundScreen", lastRound.timer);
                }
            }

            scoreBoardObj.SetActive(true);
            GameManager.Instance.OpeneScoreBoardPopup();
            GameController.Instance.IsScoreboardShown = true;
        }

        public void CloseFinishroundScreen()
        {
            CancelInvoke("CloseFinishroundScreen");
            GameManager.Instance.CloseScoreBoardPopup();
            GameController.Instance.IsScoreboardShown = false;
        }

        internal void ResetScorecardScreen()
        {
            CancelInvoke("CloseFinishroundScreen");
            // Destroy takes effect at the end of the frame, so childCount stays fixed during this
            // loop and every old row is reached.
            for (int i = 0; i < rowParent.childCount; i++)
            {
                Destroy(rowParent.GetChild(i).gameObject);
            }
            winnerText.text = "";
            crown.SetActive(false);
        }

        private GameObject AddRow(string title)
        {
            GameObject row = Instantiate(rowPrefab, rowParent);
            row.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = title;
            return row;
        }

        private void SetCell(GameObject row, int seatIndex, string text)
        {
            // Child 0 holds the title, so seat 2 writes child 3.
            row.transform.GetChild(seatIndex + 1).GetComponent<TextMeshProUGUI>().text = text;
        }

        private void HideCrown()
        {
            crown.SetActive(false);
        }
    }
}
