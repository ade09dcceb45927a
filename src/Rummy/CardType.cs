/*
 * Lists the Rummy card kinds: Normal, Wild, Open, Close and Finish.
 */
using UnityEngine;

namespace Rummy
{
    public enum CardType
    {
        Normal,
        Wild,
        Open,
        Close,
        Finish
    }
}
