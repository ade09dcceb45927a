/*
 * Lists Rummy play steps for the user and the robot, from sorting cards through picking and
 * throwing to finishing and declaring.
 */
using UnityEngine;

namespace Rummy
{
    public enum GameStep
    {
        /// <summary>
        /// None is 0, so an unset field of this type reads as None.
        /// </summary>
        None,
        CardSorted,
        UserPickCardFromCloseDeck,
        UserSelectCardForThrow,
        UserThrowCard,
        RobotPickCardFromCloseDeck,
        RobotThrowCard,
        UserPickCardFromOpenDeck,
        UserGroupedCard,
        UserSelectCardForFinish,
        UserFinishGame,
        UserDeclareGame
    }
}
