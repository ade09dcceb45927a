// Rummy's feedback panel, opened from the lobby's side menu.
using UnityEngine;

namespace Rummy
{
    /// <summary>
    /// The feedback panel, shown and hidden by its scale.
    /// </summary>
    public class FeedBack : MonoBehaviour
    {
        public static FeedBack Inst;

        void Awake()
        {
            Inst = this;
        }

        internal void OpenFeedback()
        {
            transform.localScale = Vector3.one;
        }

        /// <summary>The close button.</summary>
        public void CloseFeedback()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.zero;
        }
    }
}
