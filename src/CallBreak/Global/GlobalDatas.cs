/*
 * Holds four constant path strings, one per card suit, for any code that needs them.
 */
using UnityEngine;

namespace CallBreak.Global
{
    public static class GlobalDatas
    {
        public const string SpadeTAG = "Card/Spade";
        public const string HeartTAG = "Card/Heart";
        public const string DiamondTAG = "Card/Diamond";
        public const string ClubTAG = "Card/Club";
    }
}
