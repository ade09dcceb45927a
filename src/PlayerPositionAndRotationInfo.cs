/*
 * Holds one seat's layout: profile position, pivot, the thrown-card anchor object, card rotation,
 * and chat box position and scale.
 */
using System;
using UnityEngine;

[Serializable]
public struct PlayerPositionAndRotationInfo
{
    public Vector2 PlayerProfilePostion;

    public Vector2 PivotSetting;

    public GameObject ThrownCardPosition;

    public Vector2 CardRotation;

    public Vector2 ChatboxPosition;

    public Vector2 ChatboxScale;
}
