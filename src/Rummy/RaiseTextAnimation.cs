/*
 * Pulses a UI Text's scale with iTween. AnimationScale tweens toward a target scale. Each time a
 * tween completes, it starts a tween back to unit scale, writes the serialized value into the
 * Text, and stops once the x scale equals one.
 */
using DG.Tweening;
using UnityEngine;

namespace Rummy
{
        public class RaiseTextAnimation: MonoBehaviour
        {

        public static RaiseTextAnimation Inst;
        [SerializeField]
        internal string value;

        void Awake()
        {
            Inst = this;
        }


        public void AnimationScale(Vector3 scale)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("scale",scale, "speed",  2f, "easetype", "linear", "oncompletetarget",gameObject,  "oncomplete", "AnimationComplete"));
        }

        void AnimationComplete()
        {
            AnimationScale(Vector3.one);
            UpdateValue(value);
            // After the return tween finishes at unit scale, stop any further tweens and snap the
            // scale to exactly one.
            if (gameObject.transform.localScale.x == 1)
            {
                iTween.Stop(gameObject);
                gameObject.transform.localScale = Vector3.one;
                Debug.Log("<color>♥ ♥ Stop ♥ ♥ </color>");
            }
        }

        void UpdateValue(string _value)
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().text = _value;
        }

    }



}
