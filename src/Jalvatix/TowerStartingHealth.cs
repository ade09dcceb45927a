/*
 * Sets starting health for every tower when GameManager raises AssignTowerHealthEvent. Claimed
 * towers all share one random value from minHealth up to maxHealth minus one. Each unclaimed tower
 * draws its own value from 15 to 64 and is recorded by name in a dictionary that callers can read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalvatix
{
    public class TowerStartingHealth : MonoBehaviour
    {
        [SerializeField] private List<GameObject> towers;
        [SerializeField] private int startHealth;
        [SerializeField] private int minHealth, maxHealth;
        [SerializeField] private Dictionary<string, int> UnclaimedTowerDic;//towername,health
        private Tower towerScipt;
        private int towerHealth;
        private string towerName;
        private void Start()
        {
            // Subscribed in Start and removed in OnDestroy; an event raised before Start runs is
            // not seen.
            GameManager.AssignTowerHealthEvent += AssignStartingTowerHealth;
            UnclaimedTowerDic = new Dictionary<string, int>();
            UnclaimedTowerDic.Clear();
        }
        private void OnDestroy()
        {
            GameManager.AssignTowerHealthEvent -= AssignStartingTowerHealth;
        }
        private void AssignStartingTowerHealth()
        {
            towers = TowerListInScene.Instance.GetAListOfTowersInScene();
            startHealth = Random.Range(minHealth, maxHealth);
            foreach (var item in towers)
            {
                if (!item.CompareTag("Unclaimed"))
                {
                    towerScipt = item.GetComponent<Tower>();
                    towerScipt.setStartingHealth(startHealth);
                }
                else if (item.CompareTag("Unclaimed"))
                {
                    towerScipt = item.GetComponent<Tower>();
                    towerScipt.setStartingHealth(AssignHealthToUnclaimedTower());
                    towerHealth = towerScipt.GetTowerHealth();
                    towerName = towerScipt.gameObject.name;
                    // Add throws on a duplicate tower name, so two unclaimed towers with the same
                    // name, or a second event, end the loop with an exception.
                    UnclaimedTowerDic.Add(towerName, towerHealth);
                }

            }
        }
        public Dictionary<string, int> GetUnclaimedTowerDictionary()
        {
            return UnclaimedTowerDic;
        }
        private int AssignHealthToUnclaimedTower()
        {
            int minValue = 15;
            int maxValue = 65;
            return Random.Range(minValue, maxValue);
        }



    }
}
