/*
 * Moves a pooled soldier toward its target tower and settles what happens when it touches
 * something. Every frame the speed is recomputed from the spawn tower through LightWeightSoldier,
 * and each physics step moves the body with that speed. On a trigger both side handlers run, but
 * only the one matching this object's tag, PlayerSoldier or EnemySoldier, acts. On reaching its
 * target the soldier reinforces, joins, damages or claims that tower and is then deactivated.
 * SetSpawnTower and SetTargetTower must be called before activation, because the handlers read
 * both towers.
 */
using UnityEngine;

namespace Jalvatix {
    public class MoveBoximon : MonoBehaviour {
		#region Variable_Initialisation
		[SerializeField] private Rigidbody2D boximonRb;
        /// <summary>
        /// Set when a friendly tower at health 65 takes this soldier into its captured list; the
        /// spawners clear it when they send the soldier out again or drop their list.
        /// </summary>
        public bool inUseByCapturedTower;
		
		[SerializeField] private float speed;
		[SerializeField] private GameObject spawnTower;
		[SerializeField] private GameObject targetTower;
		private Tower targetTowerScript;
		[SerializeField] private AttackInfo attackInfoScript;
		[SerializeField] private SoldierVariables SoldierData;
		/// <summary>
		/// Holds the movement and speed logic; it is created once per soldier and, being readonly,
		/// is never replaced.
		/// </summary>
		private readonly LightWeightSoldier lightWeightSoldier = new LightWeightSoldier();
		/// <summary>
		/// The spawners reset this to false when they resend a captured soldier; nothing in this
		/// class sets it to true.
		/// </summary>
		public bool collidedWithEnemySoldier;
#endregion
                private void Update()
                {
                    // The result is written back into speed, so each frame starts from the value
                    // the previous frame produced.
                    speed = lightWeightSoldier.ChangeSpeedRelativeToTowerHealth(spawnTower, speed);
                }
        
                private void FixedUpdate()
                { 
                    // Runs in FixedUpdate so the Rigidbody2D is moved in step with the physics
                    // update.
                    lightWeightSoldier.MoveForward(boximonRb, speed, gameObject);
                }
        
                private void OnTriggerEnter2D(Collider2D collision)
                {  
                    RunIfPlayerSoldier(collision);
                    RunIfEnemySoldier(collision);
        
                }
        
                /// <summary>
                /// Also hands the spawn tower's script to AttackInfo, which the sprite rotation
                /// scripts read tower positions from.
                /// </summary>
                public void SetSpawnTower(GameObject spawnTower, Tower spawnTowerScript)
                {
                    this.spawnTower = spawnTower;
                    attackInfoScript.SetSpawnTower(spawnTowerScript);
                }
        
                /// <summary>
                /// The Tower script is kept here because both collision handlers read and set the
                /// target's health through it.
                /// </summary>
                public void SetTargetTower(GameObject targetTower, Tower targetTowerScript)
                {
                    this.targetTower = targetTower;
                    this.targetTowerScript = targetTowerScript;
                    attackInfoScript.SetTargetTower(targetTowerScript);
                }
        
                public GameObject GetSpawnTower()
                {
                    return spawnTower;
                }
        
                public GameObject GetTargetTower()
                {
                    return targetTower;
                }
                public void RunIfPlayerSoldier(Collider2D other )
                {
        
                    if (CompareTag("PlayerSoldier"))
                    {
                        // This check runs on each soldier of a meeting pair. A player soldier from
                        // P heading to E and an enemy soldier from E heading to P therefore both
                        // deactivate.
                        if (other.CompareTag("EnemySoldier") && other.GetComponent<MoveBoximon>().GetTargetTower()== spawnTower ) {
                            gameObject.SetActive(false); 
                        }
        
                        // Only the tower this soldier was sent to counts; touching any other tower
                        // has no effect here.
                        if (other.gameObject == targetTower) {
                            AudioManager.Instance.PlaySoldierCollideAudio(); 
                            if (targetTower.CompareTag("Tower")) {
                                // A friendly tower at exactly 65 health takes the soldier in
                                // instead of being reinforced. SpawnPlayerSoldier is tried before
                                // SpawnPlayerAttackSoldier, and if the tower has neither, the
                                // soldier is only flagged.
                                if (targetTowerScript.GetTowerHealth() == 65)
                                {
                                    if (targetTower.TryGetComponent<SpawnPlayerSoldier>(out SpawnPlayerSoldier playerSoldierScript))
                                    {
                                        playerSoldierScript.AddToCaputuredSoldiersList(gameObject);
                                    }
                                    else
                                    {
                                        if (targetTower.TryGetComponent<SpawnPlayerAttackSoldier>(out SpawnPlayerAttackSoldier playerAttackSoldierScript))
                                        {
                                            playerAttackSoldierScript.AddToCaputuredSoldiersList(gameObject);
                                        }
                                    }
                                    inUseByCapturedTower = true; 
                                }
                                
                                else if (targetTowerScript.GetTowerHealth() < SoldierData.towerMaxHealth) {   
                                    // Below towerMaxHealth the tower gains reinforcementPower. The
                                    // effect check runs first, so it sees the health from before
                                    // the gain.
                                    TowerUpgradeAudioClip(); 
                                    targetTowerScript.SetTowerHealth(targetTowerScript.GetTowerHealth() +SoldierData.reinforcementPower);
                                }
        
                            }
        
                            // Unclaimed towers take damage exactly like enemy towers, so a soldier
                            // of either side can wear them down to 0.
                            if (targetTower.CompareTag("EnemyTower") || targetTower.CompareTag("Unclaimed")) {
                                        if (targetTowerScript.GetTowerHealth() > 0) {
        
                                             // At health 1 the damage is reduced by one, and
                                             // health never drops below 0, so an attack of 1 or
                                             // more leaves 0. Health 0 is what the claim branch below
                                             // looks for, so the tower is taken by a later
                                             // soldier, not by this hit.
                                             if (targetTowerScript.GetTowerHealth() == 1) {
                                                  if (SoldierData.attackPower > 1) {
                                                       targetTowerScript.SetTowerHealth(Mathf.Max(0, targetTowerScript.GetTowerHealth() - (SoldierData.attackPower -1)) );
                                                  }
                                                  else {
                                                       targetTowerScript.SetTowerHealth(targetTowerScript.GetTowerHealth() - SoldierData.attackPower );
                                                  }
                                             }
                                             else {
                                                  // Runs before the damage, so the check sees the
                                                  // starting health: health 10 with attack 3 plays the
                                                  // effect and leaves 7.
                                                  TowerDowngradeAudioClip();
                                                  targetTowerScript.PlayDustExplosionParticle();
                                                  // Clamped at 0, so health 4 with attack 6 becomes 0
                                                  // rather than -2, which the claim branch needs to
                                                  // match exactly.
                                                  targetTowerScript.SetTowerHealth(Mathf.Max(0, targetTowerScript.GetTowerHealth() - SoldierData.attackPower) );
                                             }
                                        } 
                                            else if (targetTowerScript.GetTowerHealth() == 0)
                                            {
                                                //claimed event - play claimed sfx and change the tower to player tower object
                                                AudioManager.Instance.PlayTowerClaimAudio();
                                                // The claim is just the retag; the health stays 0,
                                                // and later player soldiers treat the tower as
                                                // friendly and go down the reinforce path.
                                                targetTower.tag = "Tower"; 
                                            }
                            }
                                // Every arrival ends the trip, including a soldier just added to a
                                // captured list; its tower's spawner reactivates that one later.
                                gameObject.SetActive(false);
                            }
                    }
                }
        
                public void RunIfEnemySoldier(Collider2D other)
                {
                     // Mirrors RunIfPlayerSoldier with the sides swapped: EnemyTower is friendly,
                     // Tower and Unclaimed are damaged, and a claim retags the tower EnemyTower.
                     if(CompareTag("EnemySoldier"))
                        {
                            if (other.CompareTag("PlayerSoldier") && other.GetComponent<MoveBoximon>().GetTargetTower()== spawnTower ) {
                                gameObject.SetActive(false); 
                            }
        
                            if (other.gameObject == targetTower) {
                                    AudioManager.Instance.PlaySoldierCollideAudio(); 
                                if (targetTower.CompareTag("EnemyTower"))
                                   {
                                       // Captured soldiers go to SpawnEnemySoldier if present,
                                       // otherwise to SpawnEnemyAttackSoldier, in the same order
                                       // as the player side.
                                       if (targetTowerScript.GetTowerHealth() == 65)
                                       {
                                           if (targetTower.TryGetComponent<SpawnEnemySoldier>(out SpawnEnemySoldier enemySoldierScript))
                                           {
                                               enemySoldierScript.AddToCaputuredSoldiersList(gameObject);
                                           }
                                           else
                                           {
                                               if (targetTower.TryGetComponent<SpawnEnemyAttackSoldier>(out SpawnEnemyAttackSoldier enemyAttackSoldierScript))
                                               {
                                                   enemyAttackSoldierScript.AddToCaputuredSoldiersList(gameObject);
                                               }
                                           }
                                           inUseByCapturedTower = true; 
                                       }
                                       else if (targetTowerScript.GetTowerHealth() < SoldierData.towerMaxHealth)
                                       {
                                         
                                          TowerUpgradeAudioClip(); 
                                          targetTowerScript.SetTowerHealth(targetTowerScript.GetTowerHealth() + SoldierData.reinforcementPower);
                                                      
                                       }
                                   }
        
                                    if (targetTower.CompareTag("Tower") || targetTower.CompareTag("Unclaimed"))
                                    {   
                                         if (targetTowerScript.GetTowerHealth() > 0) {
        
                                             // Same health 1 rule as the player side: the attack
                                             // is reduced by one and the result floors at 0.
                                             if (targetTowerScript.GetTowerHealth() == 1) {
                                                  if (SoldierData.attackPower > 1) {
                                                       targetTowerScript.SetTowerHealth(Mathf.Max(0, targetTowerScript.GetTowerHealth() - (SoldierData.attackPower -1)) );
                                                  }
                                                  else {
                                                       targetTowerScript.SetTowerHealth(targetTowerScript.GetTowerHealth() - SoldierData.attackPower );
                                                  }
                                             }
                                             else {
                                                  TowerDowngradeAudioClip();
                                                  targetTowerScript.PlayDustExplosionParticle();
                                                  targetTowerScript.SetTowerHealth(Mathf.Max(0, targetTowerScript.GetTowerHealth() - SoldierData.attackPower) );
                                             }
                                        } 
                                            else if (targetTowerScript.GetTowerHealth() == 0)
                                            {
                                                //claimed event - play claimed sfx and change the tower to enemy tower object
                                                AudioManager.Instance.PlayTowerClaimAudio();
                                                // From here on, player soldiers sent to this tower
                                                // damage it again instead of reinforcing it.
                                                targetTower.tag = "EnemyTower"; 
                                            }
                                    }
                                gameObject.SetActive(false);
                            }
                        }
                }
                #region GeneralMethods
              /// <summary>
              /// Plays the tower's upgrade effect when a reinforcement starts from health 9 or 29.
              /// It is called before the health rises, so it sees the old value.
              /// </summary>
              void TowerUpgradeAudioClip()
              {
                  if (targetTowerScript.GetTowerHealth() == 9 || targetTowerScript.GetTowerHealth() == 29)
                   {
                        targetTowerScript.TowerUpgrade_Animation_Particles_Audio_Play(); 
                        
                   } 
              }
        
              /// <summary>
              /// Calls the same tower effect as the upgrade path, but only when a hit starts from
              /// health 10 or 30, checked before the damage lands.
              /// </summary>
              void TowerDowngradeAudioClip()
              {
                   if (targetTowerScript.GetTowerHealth() == 10 || targetTowerScript.GetTowerHealth() == 30)
                    {
                         targetTowerScript.TowerUpgrade_Animation_Particles_Audio_Play(); 
                    }
              }
              #endregion
        
        
    }
}
