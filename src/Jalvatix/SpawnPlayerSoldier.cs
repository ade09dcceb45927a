/*
 * Produces regular player soldiers for one tower and redeploys the soldiers it has captured. A
 * timer interpolated between spawnSoldierData.minNum and maxNum requests one soldier per attacked
 * tower over the socket. The matching PlayerSoldierSpawnEvent then takes a soldier from
 * PlayerSoldierPool, places it at this tower's door, aims it and turns it on. Captured soldiers
 * wait in capturedSoldiers until their count reaches the attack lines in use, then leave one per
 * target; they are freed if the tower has nothing left to attack. Subscription to the static event
 * lives between Start and OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using Jalvatix.Socket;

namespace Jalvatix
{
    public class SpawnPlayerSoldier : MonoBehaviour
    {
        [SerializeField] private Tower towerScript; //the script attached to this gameobject with tower tag
        /// <summary>
        /// Interpolation factor for the spawn timer; Mathf.Lerp treats anything above 1 as 1.
        /// </summary>
        [SerializeField] private float lerpT;
        [SerializeField] private SpawnSoldierVariables spawnSoldierData;
        [SerializeField] private float spawnInterval;
        [SerializeField] private float lerpMultiplier;
        private List<GameObject> towerslist;
        private GameObject targetTower;
        /// <summary>
        /// Filled from outside through AddToCaputuredSoldiersList.
        /// </summary>
        [SerializeField] private List<GameObject> capturedSoldiers = new List<GameObject>();
        private GameObject soldierObj;
        private GameObject obj;
        private MoveBoximon objBoximonScript;
        private Tower targetTowerScript;

        private MoveBoximon captured_soldierScript;
        private Tower captured_targetTowerScript;

        private void Start()
        {
            towerslist = TowerListInScene.Instance.GetAListOfTowersInScene();
            SocketConnection.PlayerSoldierSpawnEvent += SocketConnection_SpawnPlayerSoldierEvent;
        }
        private void Update()
        {
            ChangeLerpMultiplierInRelativeToTowerHealth();
            ClearCapturedSoldierListIfNotAttacking();
            // Skips enemy and unclaimed towers, a finished match, and a tower with an empty
            // attacked-towers list.
            if (towerScript.GetAttackedTowersList().Count > 0 && gameObject.CompareTag("Tower") && GameManager.gameManagerInstanance.gameOver == false)
            {
                SpawnPlayerSoldiers();
                if (capturedSoldiers.Count >= towerScript.GetNumberOfAttacksUsed())
                {
                    SendCapturedSoldiers();
                }
            }
        }
        private void GetPlayerSoldierFromPool()
        {
            // Resets the last spawn's references, so obj stays null when the pool has nothing to
            // give.
            obj = null; objBoximonScript = null; targetTowerScript = null;
            obj = PlayerSoldierPool.playerSoldierPoolInstance.GetPLayerSoldierFromPool();
            if (obj == null)
                return;
            obj.transform.position = towerScript.GetDoorPosition();
            
        }
        private void SpawnPlayerSoldiers()
        {
            lerpT += lerpMultiplier * Time.deltaTime;
            spawnInterval = Mathf.Lerp(spawnSoldierData.minNum, spawnSoldierData.maxNum, lerpT);
            // The request round fires only when the interpolated value is exactly 1, and then the
            // timer restarts from 0. With minNum 0 and maxNum 1, this is the frame where lerpT
            // reaches 1.
            if (spawnInterval == 1)
            {
                foreach (var item in towerScript.GetAttackedTowersList())
                {
                    SocketConnection.Instance.SendDataToSocket(SpawnSoldierData(item.name));
                }
                ResetSpawnIntervalAndLerpT();
            }
        }
        public void SocketConnection_SpawnPlayerSoldierEvent(string towername, string targetTowername)
        {
            // Events naming other towers are ignored here.
            if (gameObject.name == towername)
            {
                targetTower = null;

                // Scans all scene towers for the target by name; targetTower stays null when no
                // name matches.
                foreach (var clingObj in towerslist)
                {
                    if (clingObj.name == targetTowername)
                    {
                        targetTower = clingObj;
                    }
                }
                GetPlayerSoldierFromPool();
                if (obj == null)
                    return;
                targetTowerScript = targetTower.GetComponent<Tower>();
                // Aims the soldier by pointing its right vector from this door to the target door.
                obj.transform.right = targetTowerScript.GetDoorPosition() - towerScript.GetDoorPosition();
                objBoximonScript = obj.GetComponent<MoveBoximon>();
                objBoximonScript.SetSpawnTower(gameObject, towerScript);
                objBoximonScript.SetTargetTower(targetTower, targetTowerScript);
                obj.SetActive(true);
            }
        }
        






        private void OnDestroy()
        {
            SocketConnection.PlayerSoldierSpawnEvent -= SocketConnection_SpawnPlayerSoldierEvent;
        }
        private void ResetSpawnIntervalAndLerpT()
        {
            spawnInterval = 0;
            lerpT = 0;
        }
        public void AddToCaputuredSoldiersList(GameObject obj)
        {
            capturedSoldiers.Add(obj);
        }
        /// <summary>
        /// Health bands: 30..64 uses 2.5 and exactly 65 uses 2.8, both divided by
        /// numberOfAttacksUsed; everything else uses 1.5. Example: health 50 with 3 lines gives
        /// about 0.83, so lerpT needs about 1.2 s to reach 1.
        /// </summary>
        public void ChangeLerpMultiplierInRelativeToTowerHealth()
        {
            if (towerScript.GetTowerHealth() > 0 && towerScript.GetTowerHealth() < 10)
            {
                lerpMultiplier = 1.5f;
            }
            else if (towerScript.GetTowerHealth() >= 10 && towerScript.GetTowerHealth() < 30)
            {
                lerpMultiplier = 1.5f;
            }
            else if (towerScript.GetTowerHealth() >= 30 && towerScript.GetTowerHealth() < 45)
            {
                lerpMultiplier = 2.5f / (towerScript.GetNumberOfAttacksUsed());
            }
            else if (towerScript.GetTowerHealth() >= 45 && towerScript.GetTowerHealth() < 65)
            {
                lerpMultiplier = 2.5f / (towerScript.GetNumberOfAttacksUsed());
            }
            else if (towerScript.GetTowerHealth() == 65)
            {
                lerpMultiplier = 2.8f / (towerScript.GetNumberOfAttacksUsed());
            }
            else
            {
                lerpMultiplier = 1.5f;
            }
        }
        private GameObject GetCapturedSoldierFromList()
        {
            soldierObj = null;
            // Removes and returns the first live soldier; returning immediately after Remove keeps
            // the foreach from stepping over the modified list.
            foreach (var item in capturedSoldiers)
            {
                if (item != null)
                {
                    soldierObj = item;
                    capturedSoldiers.Remove(item);
                    return soldierObj;
                }
            }
            return null;
        }
        public void ClearCapturedSoldierListIfNotAttacking()
        {
            if (capturedSoldiers.Count > 0 && !(towerScript.GetAttackedTowersList().Count > 0))
            {
                // Frees each soldier for reuse by clearing inUseByCapturedTower, then empties the
                // list.
                foreach (var soldier in capturedSoldiers) soldier.GetComponent<MoveBoximon>().inUseByCapturedTower = false;
                capturedSoldiers.Clear();
            }
        }
        public void SendCapturedSoldiers()
        {
            if (towerScript.GetAttackedTowersList().Count > 0)
            {
                // Pairs targets with captured soldiers in order, one each; targets beyond the
                // available soldiers are skipped until the next call.
                for (int i = 0; i < towerScript.GetAttackedTowersList().Count; i++)
                {
                    targetTower = towerScript.GetAttackedTowersList()[i];
                    soldierObj = GetCapturedSoldierFromList();
                    
                    if (soldierObj != null)
                    {
                        soldierObj.transform.position = towerScript.GetDoorPosition();
                        captured_targetTowerScript = targetTower.GetComponent<Tower>();
                        soldierObj.transform.right = captured_targetTowerScript.GetDoorPosition() - towerScript.GetDoorPosition();
                        captured_soldierScript = soldierObj.GetComponent<MoveBoximon>();
                        captured_soldierScript.SetTargetTower(targetTower, captured_targetTowerScript);
                        captured_soldierScript.SetSpawnTower(gameObject, towerScript);
                        // Clearing these flags hands the soldier back from the capturing tower and
                        // forgets any earlier enemy collision.
                        captured_soldierScript.inUseByCapturedTower = false;
                        captured_soldierScript.collidedWithEnemySoldier = false;
                        soldierObj.SetActive(true);
                    }
                   
                }
            }
        }






        /// <summary>
        /// Payload for the spawnSoldier socket event: username, towerName from this GameObject's
        /// name, and targetTower.
        /// </summary>
        internal JSONObject SpawnSoldierData(string targetTower)
        {
            JSONObject spawnSoldierEvent = new JSONObject();
            spawnSoldierEvent.AddField("event_name", "spawnSoldier");
            spawnSoldierEvent.AddField("username", GameManager.gameManagerInstanance.GetUsername());
            spawnSoldierEvent.AddField("towerName", gameObject.name);
            spawnSoldierEvent.AddField("targetTower", targetTower);

            return spawnSoldierEvent;
        }

       

       

        
    }
}
