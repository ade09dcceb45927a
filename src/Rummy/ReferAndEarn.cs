/*
 * Refer-and-earn panel, shown and hidden by scaling its transform. Each share button plays the
 * click sound and passes a fixed message with a URL from GlobalClass to the matching sharing
 * helper.
 */
using UnityEngine;

namespace Rummy
{
    public class ReferAndEarn : MonoBehaviour
    {
        public static ReferAndEarn Inst;

        private void Awake()
        {
        }

        private void Start()
        {
            // Inst is set in Start, not Awake, so other scripts' Awake methods still see it as
            // null.
            Inst = this;
        }

        public void OpenReferAndEarn()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.one;
        }

        public void CloseReferAndEarn()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            transform.localScale = Vector3.zero;
        }

        public void FaceBookShare()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color=blue><b>♥ FaceBookShare ♥</b></Color>");
            // Facebook and WhatsApp each use their own URL, while MsgShare and Share below both
            // send ReferAndEarnURL.
            GlobalClass.Inst.FaceBookShare("ELDAVEX msg ", GlobalClass.Inst.FacebookURL);
        }

        public void WhatsAppShare()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color=blue><b>♥ WhatsAppShare ♥</b></Color>");
            GlobalClass.Inst.WhatsAppShare("ELDAVEX msg ", GlobalClass.Inst.WhatsappURL);
        }

        public void MsgShare()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color=blue><b>♥ MsgShare ♥</b></Color>");
            GlobalClass.Inst.MsgShare("ELDAVEX msg ", GlobalClass.Inst.ReferAndEarnURL);
        }

        public void Share()
        {
            RummySoundManager.Inst.OnClickBtnSound();
            print("<Color=blue><b>♥ Share ♥</b></Color>");
            GlobalClass.Inst.Share("ELDAVEX msg ", GlobalClass.Inst.ReferAndEarnURL);
        }

    }
}
