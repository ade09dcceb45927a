/*
 * Plays DOTween position and scale tweens on UI or scene objects, each call starting both tweens
 * together over one duration. The generic method acts only on RectTransforms, moving them by
 * anchored position, while the Transform method moves them in world space.
 */
using CallBreak.GameData;
using Interfaces.DT;
using System;
using UnityEngine;
using DG.Tweening;
namespace CallBreak.Animations
{
    public class AnimationManager : IAnimationManager, IAnimationTransform
    {
        public void MoveObject<T1>(T1 objectToMove, Vector3 position, float scale, float animationTime, Ease ease)
        {
            Debug.Log(string.Format("<color=red> Animation Time {0} </color>",animationTime));
            // The exact runtime type must be RectTransform, so a subclass is skipped silently. A
            // null object throws here, because GetType is called on it.
            if (IsSameType<T1, RectTransform>(objectToMove))
            {
                RectTransform rectTransform = (RectTransform)(object)objectToMove;
                // Only the move uses the given ease. The scale tween keeps DOTween's default ease,
                // and the scale is set evenly on all three axes.
                rectTransform.DOAnchorPos(position, animationTime).SetEase(ease);
                rectTransform.DOScale(scale, animationTime);
            }
        }
        public void MoveTransformObject( Transform objectToMove, Vector3 Position, float scale, float animationTime, Ease ease)
        {
            objectToMove.DOMove(Position, animationTime).SetEase(ease);
            objectToMove.DOScale(scale, animationTime);
        }
        bool IsSameType<T1, T2>(T1 t1)
        {
            return t1.GetType().Equals(typeof(T2));
        }
    }
}
