/*
 * Slides this panel by tweening its RectTransform anchoredPosition with iTween over 0.2 seconds.
 * Opening moves it toward DashBoard.Inst.Center's anchored position and closing moves it toward
 * Right's. Each tween starts from the panel's current position, so a call made during a running
 * tween continues from where the panel is.
 */
namespace Rummy
{
using UnityEngine;
    using UnityEngine.UI;

    public class Notification : MonoBehaviour
    {
        #region OPEN If Any Changes Done then do the same change in Chat Script Betting Manager


        public void OpenNotificationScreen()
        {
            Vector2 to = DashBoard.Inst.Center.GetComponent<RectTransform>().anchoredPosition;
            // iTween calls the method named by "onupdate" on the "onupdatetarget" object on each
            // update, passing the interpolated Vector2, so the string must stay equal to
            // O_Notification's name.
            iTween.ValueTo(gameObject, iTween.Hash("from", gameObject.GetComponent<RectTransform>().anchoredPosition, "to", to, "time", 0.2f, "onupdatetarget", gameObject, "onupdate", "O_Notification"));
        }

        void O_Notification(Vector2 val)
        {
            gameObject.GetComponent<RectTransform>().anchoredPosition = val;
        }
        #endregion

        #region Close If Any Changes Done then do the same change in Chat Script Betting Manager
        public void CloseNotificationScreen()
        {
            Vector2 to = DashBoard.Inst.Right.GetComponent<RectTransform>().anchoredPosition;
            // Same tween as opening, ending at Right's anchored position and reporting through
            // C_Notification.
            iTween.ValueTo(gameObject, iTween.Hash("from", gameObject.GetComponent<RectTransform>().anchoredPosition, "to", to, "time", 0.2f, "onupdatetarget", gameObject, "onupdate", "C_Notification"));
        }
        void C_Notification(Vector2 val)
        {
            gameObject.GetComponent<RectTransform>().anchoredPosition = val;
        }
        #endregion
    }
}
