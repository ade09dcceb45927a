/*
 * Asset holding three attack indicator sprites: one for the player's tower, one for an enemy tower
 * and one unused.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AttackIndicatorSpritesData", menuName = "ScriptableObjects/AttackIndicatorSpritesDataObject", order = 2)]
public class AttackIndicatorSprites : ScriptableObject
{
    public Sprite tower_Attack_Indicator;
    public Sprite enemyTower_Attack_Indicator;
    public Sprite unused_Attack_Indicator;
}
