/*
 * Swaps the tower's sprite every frame to match its owner and health. The tag chooses the sprite
 * set (Tower, EnemyTower, or the unclaimed set for any other tag), and the health band chooses the
 * index within that set.
 */
using Jalvatix;
using TMPro;
using UnityEngine;
using UnityEngine.U2D;

namespace Jalvatix
{
    public class TowerVisualUpdate : MonoBehaviour
    {
        [SerializeField] private TowerSprites towerSprites;
        [SerializeField] private SpriteRenderer spriteRenderer;
        [SerializeField] private Tower towerScript;
        /// <summary>
        /// Copy of the Tower health, refreshed each frame.
        /// </summary>
        [SerializeField] private float towerHealth;

        private void Update()
        {
            towerHealth = towerScript.GetTowerHealth();
            UpdateTowerSprites();

        }
        private void UpdateTowerSprites()
        {
            // Any tag other than Tower or EnemyTower, including Unclaimed, falls to the unclaimed
            // sprites.
            switch (tag)
            {
                case "Tower":
                    TowerSpriteUpdate();
                    break;
                case "EnemyTower":
                    EnemyTowerSpriteUpdate();
                    break;
                default:
                    UnclaimedTowerSpriteUpdate();
                    break;
            }
        }

        private void TowerSpriteUpdate()
        {
            // Bands: 0..9 uses index 0, 10..29 index 1 and 30..65 index 2, so health 30 shows the
            // third sprite. Health below 0 or above 65 leaves the current sprite unchanged.
            if (towerHealth >= 0 && towerHealth <=9)
            {
                spriteRenderer.sprite = towerSprites.towerSpriteList[0];
            }
            else if (towerHealth >= 10 && towerHealth <=29)
            { 
                spriteRenderer.sprite = towerSprites.towerSpriteList[1];
            }
            else if (towerHealth >= 30 && towerHealth <=65)
            {
                spriteRenderer.sprite = towerSprites.towerSpriteList[2];
            }
        }
        private void EnemyTowerSpriteUpdate()
        {
            // Same bands as the player tower, read from the enemy list.
            if (towerHealth >= 0 && towerHealth <= 9)
            {
                spriteRenderer.sprite = towerSprites.EnemyTowerSpriteList[0];
            }
            else if (towerHealth >= 10 && towerHealth <= 29)
            {
                spriteRenderer.sprite = towerSprites.EnemyTowerSpriteList[1];
            }
            else if (towerHealth >= 30 && towerHealth <= 65)
            {
                spriteRenderer.sprite = towerSprites.EnemyTowerSpriteList[2];
            }
        }
        private void UnclaimedTowerSpriteUpdate()
        {
            // Unclaimed towers start between 15 and 64, so they begin on index 1 or 2.
            if (towerHealth >= 0 && towerHealth <= 9)
            {
                spriteRenderer.sprite = towerSprites.UnclaimedTowerSpriteList[0];
            }
            else if (towerHealth >= 10 && towerHealth <= 29)
            {
                spriteRenderer.sprite = towerSprites.UnclaimedTowerSpriteList[1];
            }
            else if (towerHealth >= 30 && towerHealth <= 65)
            {
                spriteRenderer.sprite = towerSprites.UnclaimedTowerSpriteList[2];
            }
        }
    }
}
