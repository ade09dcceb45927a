/*
 * Spawns attack soldiers from one player tower and forwards the soldiers it has captured. While
 * the tower attacks, a Lerp-driven timer sends one spawnSoldier request per attacked tower. When
 * PlayerSoldierSpawnEvent is raised with this tower's name, a soldier is taken from
 * PlayerAttackSoldierPool, aimed at the named target and activated. Captured soldiers collect in a
 * list and go out one per target once there are as many as lines in use, or are released when the
 * tower stops attacking. The handler is attached in Start and detached in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using Jalvatix.Socket;

namespace Jalvatix
{
    public class SpawnPlayerAttackSoldier : MonoBehaviour
    {
        [SerializeField] private Tower towerScript; //the script attached to this gameobject with tower tag
        /// <summary>
        /// Timer progress, advanced by lerpMultiplier per second and reset to 0 after each round of
        /// requests.
        /// </summary>
        [SerializeField] private float lerpT;
        [SerializeField] private SpawnSoldierVariables spawnSoldierData;
        [SerializeField] private float spawnInterval;
        [SerializeField] private float lerpMultiplier;
        private GameObject targetTower;
        private List<GameObject> towerslist;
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
            // Only objects tagged Tower spawn, and only while the match is running and at least
            // one target is attacked.
            if (towerScript.GetAttackedTowersList().Count > 0 && gameObject.CompareTag("Tower") && GameManager.gameManagerInstanance.gameOver == false)
            {
                SpawnPlayerAttackSoldiers();
                // Example: with 2 lines in use, the captured list must hold at least 2 soldiers
                // before any are sent.
                if (capturedSoldiers.Count >= towerScript.GetNumberOfAttacksUsed())
                {
                    SendCapturedSoldiers();
                }
            }
        }
        private void GetPlayerAttackSoldierFromPool()
        {
            obj = null; objBoximonScript = null; targetTowerScript = null;
            obj = PlayerAttackSoldierPool.Instance.GetPlayerAttackSoldierFromPool();
            if (obj == null)
                return;
            obj.transform.position = towerScript.GetDoorPosition();
        }
        private void SpawnPlayerAttackSoldiers()
        {
            lerpT += lerpMultiplier * Time.deltaTime;
            // Mathf.Lerp clamps lerpT to 0..1, so the value stops at maxNum once lerpT reaches 1,
            // and requests go out only when it equals 1 exactly. If maxNum is 1 and lerpMultiplier
            // is 1.5, that happens after about 0.67 s of frames.
            spawnInterval = Mathf.Lerp(spawnSoldierData.minNum, spawnSoldierData.maxNum, lerpT);
            if (spawnInterval == 1)
            {
                foreach (var item in towerScript.GetAttackedTowersList())
                {
                    // This only sends the request; the soldier appears in the event handler below
                    // when the event names this tower.
                    SocketConnection.Instance.SendDataToSocket(SpawnSoldierData(item.name));
                }
                ResetSpawnIntervalAndLerpT();
            }
        }
        public void SocketConnection_SpawnPlayerSoldierEvent(string towername, string targetTowername)
        {
            // Every subscribed spawner receives each event; only the one whose GameObject name
            // matches acts.
            if (gameObject.name == towername)
            {
                targetTower = null;
                // If several towers share the target name, the last one in the list is used.
                foreach (var clingObj in towerslist)
                {
                    if (clingObj.name == targetTowername)
                    {
                        targetTower = clingObj;
                    }
                }
                GetPlayerAttackSoldierFromPool();
                if (obj == null)
                    return;
                targetTowerScript = targetTower.GetComponent<Tower>();
                // Sets the local x-axis along the door-to-door vector so the soldier faces its
                // target.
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
        /// Health 30..64 gives 2.5 and health 65 gives 2.8, each divided by the attacks in use; any
        /// other health gives 1.5. Example: health 40 with 2 lines gives 1.25, so each extra line
        /// slows the timer.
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
            soldierObj = null; captured_soldierScript = null;
            // Returns on the first non-null entry right after removing it, so the enumeration
            // never continues over the changed list; destroyed or null entries are left in place.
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
            // Runs only when the tower has no targets. Every captured soldier is marked free again
            // before the list is emptied.
            if (capturedSoldiers.Count > 0 && !(towerScript.GetAttackedTowersList().Count > 0))
            {
                foreach (var soldier in capturedSoldiers) soldier.GetComponent<MoveBoximon>().inUseByCapturedTower = false;
                capturedSoldiers.Clear();
            }
        }
        public void SendCapturedSoldiers()
        {
            if (towerScript.GetAttackedTowersList().Count > 0)
            {
                // Each attacked tower, in list order, gets at most one captured soldier; with 3
                // targets and 2 soldiers the third gets none this round.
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
                        captured_soldierScript.SetSpawnTower(gameObject, towerScript);
                        captured_soldierScript.SetTargetTower(targetTower, captured_targetTowerScript);
                        // Releases the soldier from the capturing tower (its pool can reuse it
                        // once it is done) and resets its collision flag before it is reactivated.
                        captured_soldierScript.inUseByCapturedTower = false;
                        captured_soldierScript.collidedWithEnemySoldier = false;
                        soldierObj.SetActive(true);
                    }
                }
            }
        }






        /// <summary>
        /// The message carries the sender's username, this tower's GameObject name as towerName,
        /// and the target tower's name.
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
