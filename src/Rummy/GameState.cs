/*
 * Lists Rummy turn phases, from picking and discarding cards to finishing, declaring and changing
 * turns.
 */
using UnityEngine;

namespace Rummy
{
    public enum GameState
    {
        None,
        CardPick,
        CardDiscard,
        TurnPass,
        Finish,
        Declare,
        TurnChange
    }
}
