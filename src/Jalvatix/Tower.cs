/*
 * Keeps one tower's health, attack lines and attacked targets, and enforces how many attacks its
 * health allows. Each frame, a tower that is not unclaimed heals while idle, prunes destroyed
 * lines, and drops the line at index attackLimit when there are too many. It then recounts
 * numberOfAttacksUsed and recomputes attackLimit from health, while unclaimed towers only refresh
 * their health label. Other components read the live lists and counts through the getters and add
 * lines and targets from outside. Idle healing is a pair of flag-guarded coroutines: 4.5 s without
 * attacks unlocks healing, then one point is added every 1.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace Jalvatix
{
    public class Tower : MonoBehaviour
    {
        [SerializeField] private int towerMinHealth;
        [SerializeField] private int towerMaxHealth;
        /// <summary>
        /// Set directly by SetTowerHealth and setStartingHealth with no clamping; 65 and above is
        /// shown as infinite.
        /// </summary>
        [SerializeField] private int health;
        [SerializeField] private int attackLimit;
        [SerializeField] private int numberOfAttacksUsed;
        [SerializeField] private List<GameObject> inUseLines;
        [SerializeField] private List<GameObject> attackedTowers;

        [SerializeField] private TextMeshPro lifeDisplayPrefab;
        [SerializeField] private GameObject infinite_Symbol;
        [SerializeField] private Transform doorRef;
        [SerializeField] private ParticleSystem explosion;
        [SerializeField] private ParticleSystem dustExplosion;
        [SerializeField] private ParticleSystem upgradeEffect;
        [SerializeField] private bool healthCoroutineStarted;
        [SerializeField] private bool canUpgradeHealth;

        [SerializeField] private bool idleCoroutineStarted;
        [SerializeField] private bool idleState;
        

        [SerializeField] private Animator animator;
        private LinePrefab lineScript;
        private EnemyLinePrefab enemylineScript;
        GameObject line;
        private Coroutine idleCoroutine, healthCoroutine;
        
        private void Update()
        {
            if(!gameObject.CompareTag("Unclaimed"))
                // Idle healing runs once the match has started and stops at the tower's maximum.
                if (GameManager.gameManagerInstanance.GetGameStart() && health < towerMaxHealth)
                    HealthUpgradeOnIdle();
            HealthDisplayUpdate();
            if (gameObject.CompareTag("Unclaimed"))
                return;
            UpdateInUseLines();

            // Because attackLimit is recomputed at the end of Update, a health drop trims lines on
            // the next frame, one line per frame. Example: at health 8 with two lines, the limit
            // becomes 1 and the line at index 1 is removed along with its target.
            if(inUseLines.Count > attackLimit)
            {
                line = inUseLines[attackLimit];
                // Lines are either the player's LinePrefab or an EnemyLinePrefab; both expose the
                // attacked tower to unlink.
                if(line.CompareTag("LinePrefab"))
                {
                    lineScript = line.GetComponent<LinePrefab>();
                    RemoveFromAttackedTowerList(lineScript.GetAttackedTower());
                    inUseLines.Remove(line);
                    Destroy(line);
                }
                else
                {
                   enemylineScript = line.GetComponent<EnemyLinePrefab>();
                    RemoveFromAttackedTowerList(enemylineScript.GetAttackedTower());
                    inUseLines.Remove(line);
                    Destroy(line);
                }
                
            }
            // Recounted after pruning, so readers see the trimmed count; HealthUpgradeOnIdle at
            // the top of Update still uses last frame's value.
            numberOfAttacksUsed = inUseLines.Count;
            UpdateAttackLimit();
            
        }

        private void OnMouseDown()
        {
            AudioManager.Instance.PlayTowerClicked();
        }
        public int GetTowerHealth()
        {
            return health;
        }
        public void SetTowerHealth(int health)
        {
            this.health = health;
        }
        public void setStartingHealth(int startHealth)
        {
            health = startHealth;
        }
        /// <summary>
        /// Returns the live list, so changes made by callers affect this tower directly.
        /// </summary>
        public List<GameObject> GetInUseLines()
        {
            return inUseLines;
        }
        #region AddToList_RemoveFromList_GetList
        public void AddToInUseLineList(GameObject obj)
        {
            inUseLines.Add(obj);
        }
        public void AddToAttackedTowersList(GameObject obj)
        {
            attackedTowers.Add(obj);
        }
        public void RemoveFromAttackedTowerList(GameObject obj)
        { 
            attackedTowers.Remove(obj);
        }
        public List<GameObject> GetAttackedTowersList()
        { 
            return attackedTowers;
        }
        public int GetNumberOfAttacksUsed()
        {
            return numberOfAttacksUsed;
        }
        #endregion
        public int GetAttackLimit()
        {
            return attackLimit;
        }
        /// <summary>
        /// Health 1..9 allows 1 attack, 10..29 allows 2 and 30..65 allows 3; zero, negative or
        /// above 65 allows none.
        /// </summary>
        private void UpdateAttackLimit()
        {
            if (health > 0 && health < 10)//1
            {
              attackLimit = 1;
            }
            else if (health >= 10 && health < 30)//2
            {
               attackLimit = 2;
            }
            else if (health >= 30 && health < 65)//3
            { 
                attackLimit = 3;
            }
            else if (health == 65)//3
            {
                attackLimit = 3;
            }
            else//0
            {
                attackLimit = 0;
            }
        }
        public Vector2 GetDoorPosition()
        {
            // Drops z for the 2D direction math done by the soldier spawners.
            return new Vector2(doorRef.position.x,doorRef.position.y);
        }
        public Vector3 GetDoorPositionV3()
        {
            return doorRef.position;
        }
        private void HealthDisplayUpdate()
        {
            // From 65 up, the number is hidden and the infinite symbol shows.
            if (health > 64)
            {
                lifeDisplayPrefab.text = string.Empty;
                infinite_Symbol.SetActive(true);
            }
            else if (health < 65)
            {
                infinite_Symbol.SetActive(false);
                lifeDisplayPrefab.text = health.ToString();
            }
        }
        
        private void UpdateInUseLines()
        {
            if (inUseLines.Count > 0)
            {
                // Removes at most one destroyed line per call and returns straight away, so the
                // foreach never continues over a modified list; destroyed Unity objects compare
                // equal to null.
                foreach (var item in inUseLines)
                {
                    if (item == null)
                    {
                        inUseLines.Remove(item);
                        return;
                    }
                }
            }
        }
        public void TowerUpgrade_Animation_Particles_Audio_Play()
        {
            
            // Skips the whole effect while the explosion is still playing, so repeated upgrades
            // don't restack sound and animation.
            if(!explosion.isPlaying)
            {
                AudioManager.Instance.PlayTowerUpgradeClip();
                animator.SetTrigger("Hammer");
                explosion.Play();
                StartCoroutine(PlayUpgradeEffect());
                
            }

        }
        private IEnumerator PlayUpgradeEffect()
        {
            yield return new WaitForSeconds(0.25f);
            upgradeEffect.Play();
        }
        public void PlayDustExplosionParticle()
        {
            dustExplosion.Play();
        }
        private void HealthUpgradeOnIdle()
        {
            // Any attack in use cancels both timers and resets all flags, so the 4.5 s idle wait
            // starts over once the tower is unarmed again.
            if (numberOfAttacksUsed > 0)//is armed
            {
                if (idleCoroutineStarted) StopCoroutine(idleCoroutine);
                if (healthCoroutineStarted) StopCoroutine(healthCoroutine);
                idleState = false;
                canUpgradeHealth = false;
                healthCoroutineStarted = false;
                idleCoroutineStarted = false;
            }
            else if (numberOfAttacksUsed == 0)//unarmed
            {
                idleState = true;
            }
            if (idleState && !idleCoroutineStarted)//idle and unarmed
            {
                    idleCoroutine = StartCoroutine(CheckIdleTime());
                    idleCoroutineStarted = true;
            }
            // Starts one 1.5 s tick at a time; the coroutine clears healthCoroutineStarted when
            // done, so the next frame starts another. Example: idle from time 0 at health 20 gives
            // 21 at 6.0 s and 22 at 7.5 s.
            if( canUpgradeHealth && numberOfAttacksUsed == 0 && !healthCoroutineStarted)
            {//increase health
                   healthCoroutine = StartCoroutine (HealthIncreaseCounter());
                healthCoroutineStarted = true;
            }
        }
        IEnumerator CheckIdleTime()
        {
           yield return new WaitForSeconds(4.5f); //Increase health after 4.5 seconds
            canUpgradeHealth = true;
        }
        IEnumerator HealthIncreaseCounter()
        {
            yield return new WaitForSeconds(1.5f);//Increament health every 1.5 seconds
            health++;
            HealthDisplayUpdate();
            healthCoroutineStarted = false;
        }

    }
}
