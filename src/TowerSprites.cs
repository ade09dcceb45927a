/*
 * Asset with sprite lists for the player's, enemy and unclaimed towers, created from the asset
 * menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TowerSpritesData", menuName = "ScriptableObjects/TowerSpritesDataObject", order = 1)]
public class TowerSprites : ScriptableObject
{
    public List<Sprite> towerSpriteList;
    public List<Sprite> EnemyTowerSpriteList;
    public List<Sprite> UnclaimedTowerSpriteList;
}
