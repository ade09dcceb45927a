/*
 * Holds the serializable table layout: the player count, the thrown-card position and placement
 * entries for each seat.
 */
using System;
using UnityEngine;

[Serializable]
public struct PLayerSetup
{
    public string Arrayof;

    public int MaxPlayerCount;

    public Vector2 UserThrownCard_Position;

    public PlayerPositionAndRotationInfo[] playerPositionAndRotationInfos;
}
