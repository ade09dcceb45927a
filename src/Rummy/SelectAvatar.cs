/*
 * Avatar chooser panel, shown and hidden by scale. The gallery, camera and Facebook buttons only
 * play the click sound.
 */
using UnityEngine;

namespace Rummy
{
    public class SelectAvatar : MonoBehaviour
    {
        public static SelectAvatar Inst;

        private void Awake()
        {
            Inst = this;
        }

        public void OpenGallery()
        {
            RummySoundManager.Inst.OnClickBtnSound();
        }

        public void OpenCamera()
        {
            RummySoundManager.Inst.OnClickBtnSound();
        }

        public void FbPhoto()
        {
            RummySoundManager.Inst.OnClickBtnSound();
        }

        public void CloseAvatar()
        {

            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.zero;
        }

        /// <summary>
        /// ProfileController.OpenSelectAvatar plays the click sound before calling this, so none is
        /// played here.
        /// </summary>
        public void OpenAvatar()
        {
            transform.localScale = Vector3.one;
        }
    }
}
