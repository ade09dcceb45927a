/*
 * Declares two animation contracts built on DOTween's Ease. One is generic over the object to
 * move, and the other takes a Transform directly.
 */
using DG.Tweening;
using UnityEngine;
namespace Interfaces.DT
{
    public interface IAnimationManager
    {
        /// <summary>
        /// T1 has no constraint, so each implementation has to handle whatever type it is given.
        /// </summary>
        void MoveObject<T1>(T1 objectToMove, Vector3 position, float scale, float animationTime, Ease ease);
        
    }
    
    public interface IAnimationTransform
    {
        void MoveTransformObject(Transform objectToMove, Vector3 Position, float scale, float animationTime, Ease ease);
    }
}
