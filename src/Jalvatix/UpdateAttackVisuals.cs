/*
 * Shows a tower's attack slots as three indicator objects. Each frame it reads the attack limit
 * and attacks in use from Tower and shows one slot per allowed attack. Used slots are painted with
 * the owner's indicator sprite and the rest with the unused sprite. Visibility and painting both
 * fill the middle indicator first, then the first, then the third.
 */
using UnityEngine;

namespace Jalvatix
{
    public class UpdateAttackVisuals : MonoBehaviour
    {
        [SerializeField] private AttackIndicatorSprites attackIndicatorSprites;
        [SerializeField] private GameObject attack_Indicator_1, attack_Indicator_2, attack_Indicator_3;
        private Sprite spriteToUse;
        private SpriteRenderer sprite1, sprite2, sprite3;
        private Tower towerScript;
        private int attack_Available;
        private int attacks_Used;
        /// <summary>
        /// Needs a Tower on the same GameObject and all three indicator objects assigned, each with
        /// a SpriteRenderer.
        /// </summary>
        private void Start()
        {
            towerScript = GetComponent<Tower>();
            sprite1 = attack_Indicator_1.GetComponent<SpriteRenderer>();
            sprite2 = attack_Indicator_2.GetComponent<SpriteRenderer>();
            sprite3 = attack_Indicator_3.GetComponent<SpriteRenderer>();
        }
        private void Update()
        {
            attack_Available = towerScript.GetAttackLimit();
            attacks_Used = towerScript.GetNumberOfAttacksUsed();
            UpdateSpriteToUse();
            ShowHideAttackVisualGameObjects();
            UpdateAttackGameObjectSprites();
        }
        private void UpdateSpriteToUse()
        {
            // Unclaimed or other tags get a null sprite, so any used slot on such a tower renders
            // empty.
            if (CompareTag("Tower"))
            {
                spriteToUse = attackIndicatorSprites.tower_Attack_Indicator;
            }
            else if (CompareTag("EnemyTower"))
            {
                spriteToUse = attackIndicatorSprites.enemyTower_Attack_Indicator;
            }
            else
            { 
                spriteToUse = null;
            }
        }

        private void ShowHideAttackVisualGameObjects()
        {
            // A single allowed attack shows only the middle indicator.
            if (attack_Available == 1)
            {
                attack_Indicator_1.SetActive(false);
                attack_Indicator_2.SetActive(true);
                attack_Indicator_3.SetActive(false);
            }
            else if (attack_Available == 2)
            {
                attack_Indicator_1.SetActive(true);
                attack_Indicator_2.SetActive(true);
                attack_Indicator_3.SetActive(false);
            }
            else if (attack_Available == 3)
            {
                attack_Indicator_1.SetActive(true);
                attack_Indicator_2.SetActive(true);
                attack_Indicator_3.SetActive(true);
            }
            else
            { 
                attack_Indicator_1.SetActive(false);
                attack_Indicator_2.SetActive(false);
                attack_Indicator_3.SetActive(false);
            }
        }
        private void UpdateAttackGameObjectSprites()
        { 
            // Example: limit 3 with 1 line in use shows all three indicators, the middle one with
            // the owner's sprite and the outer two as unused. Counts of 0 or above 3 paint all
            // three as unused.
            switch(attacks_Used)
            {
                case 1:
                    sprite1.sprite = attackIndicatorSprites.unused_Attack_Indicator;
                    sprite2.sprite = spriteToUse;
                    sprite3.sprite = attackIndicatorSprites.unused_Attack_Indicator;
                    break;
                case 2:
                    sprite1.sprite = spriteToUse ;
                    sprite2.sprite = spriteToUse;
                    sprite3.sprite = attackIndicatorSprites.unused_Attack_Indicator;
                    break;
                case 3:
                    sprite1.sprite = spriteToUse;
                    sprite2.sprite = spriteToUse ;
                    sprite3.sprite = spriteToUse ;
                    break;
                default:
                    sprite1.sprite = attackIndicatorSprites.unused_Attack_Indicator;
                    sprite2.sprite = attackIndicatorSprites.unused_Attack_Indicator;
                    sprite3.sprite = attackIndicatorSprites.unused_Attack_Indicator;
                    break;
            }
            
        }
    }
}
