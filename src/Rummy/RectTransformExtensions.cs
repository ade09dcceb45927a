/*
 * Tests whether two UI elements overlap by turning each RectTransform into an axis-aligned
 * world-space Rect and comparing the two.
 */
using UnityEngine;

namespace Rummy
{
    public static class RectTransformExtensions
    {
        public static bool Overlaps (this RectTransform a, RectTransform b)  
        {
            return a.WorldRect().Overlaps(b.WorldRect());
        }

        public static bool Overlaps (this RectTransform a, RectTransform b, bool allowInverse)  
        {
            return a.WorldRect().Overlaps(b.WorldRect(), allowInverse);
        }
        public static Rect WorldRect(this RectTransform rectTransform)
        {
            var sizeDelta = rectTransform.sizeDelta;
            float rectTransformWidth = sizeDelta.x * rectTransform.lossyScale.x;
            float rectTransformHeight = sizeDelta.y * rectTransform.lossyScale.y;
            var position = rectTransform.position;
            // Treats position as the centre: a sizeDelta of (100, 50), a lossyScale of 2 and a
            // position of (300, 200) give a Rect starting at (200, 150) with width 200 and height
            // 100.
            return new Rect(position.x - rectTransformWidth / 2, position.y - rectTransformHeight / 2, rectTransformWidth, rectTransformHeight);
        }
    }
}
