/*
 * Spawns soldiers for an enemy tower from EnemySoldierPool when a socket spawn event names this
 * object, and resends soldiers held in its captured list. Each spawn is placed at the door, aimed
 * at the named target's door and activated only after its spawn and target towers are set.
 * MoveBoximon fills the captured list, and each frame the list is dropped when the tower attacks
 * nothing. While the tower is tagged EnemyTower and attacks at least one tower, reaching the
 * attacks-used count sends one held soldier to each attacked tower.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Jalvatix
{
    public class SpawnEnemySoldier : MonoBehaviour
    {
        [SerializeField]
        private Tower towerScript; 
        private GameObject targetTower;
        private GameObject soldierObj;
        private GameObject obj;
        /// <summary>
        /// Fetched once in Start; spawn events look target tower names up in it.
        /// </summary>
        private List<GameObject> towerslist;
        [SerializeField]
        private List<GameObject> capturedSoldiers = new List<GameObject>();
        private MoveBoximon objScript;
        private Tower targetTowerScript;
        private MoveBoximon captured_soldierScript;
        private Tower captured_targetTowerScript;
        void Start()
        {
            towerslist = TowerListInScene.Instance.GetAListOfTowersInScene();
            // Every subscribed tower receives each event, and each handler filters by its own
            // GameObject name.
            Socket.SocketConnection.EnemySoldierSpawnEvent +=SocketConnection_SpawnEnemyPlayerSoldierEvent;
        }

        void Update()
        {
            ClearCapturedSoldierListIfNotAttacking(); 
            
            // Sending also requires the EnemyTower tag, so a tower retagged by a claim keeps its
            // held soldiers until its attacked list empties and the clear above drops them.
            if (towerScript.GetAttackedTowersList().Count > 0 && CompareTag("EnemyTower"))
            {
                // With 2 attacks used, one held soldier waits and a second arrival sends both, one
                // to each of the first two attacked towers.
                if (capturedSoldiers.Count >= towerScript.GetNumberOfAttacksUsed())
                {
                    SendCapturedSoldiers();
                }
            }
        }

         void GetEnemySoldierFromPool()
        {
          
              // These fields are shared with the event handler, which reads obj afterwards;
              // clearing first means an empty pool leaves obj null instead of the previous
              // soldier.
              obj = null;
              objScript = null; 
              targetTowerScript = null;
             
              obj = EnemySoldierPool.enemySoldierPoolInstance.GetEnemySoldierFromPool();

              if (obj == null)
              { 
                  return; 
              }  
              // Placed while the soldier is still inactive; the caller aims and activates it
              // afterwards.
              obj.transform.position = towerScript.GetDoorPosition(); 
            }
         
          
         public void  SocketConnection_SpawnEnemyPlayerSoldierEvent( string towername , string targetTowername)
         {
             if (gameObject.name == towername)
             {
                 targetTower = null;
                 // There is no break, so if two towers share a name, the last one in the list
                 // becomes the target.
                 foreach (var tower in towerslist)
                 {
                     if (tower.name == targetTowername)
                     {
                         targetTower = tower; 
                     }
                 }
                 GetEnemySoldierFromPool(); 
                 if (obj == null)
                 {
                     return; 
                 }
                 targetTowerScript = targetTower.GetComponent<Tower>();
                 // Setting transform.right turns the soldier so its local x axis runs from this
                 // tower's door toward the target tower's door.
                 obj.transform.right = targetTowerScript.GetDoorPosition() - towerScript.GetDoorPosition();
                 objScript = obj.GetComponent<MoveBoximon>();
                 
                 objScript.SetSpawnTower(gameObject, towerScript);
                 objScript.SetTargetTower(targetTower, targetTowerScript);
                 obj.SetActive(true);
             }
         }
         /// <summary>
         /// Removes the handler so the event stops calling this component once it is destroyed.
         /// </summary>
         private void OnDestroy()
         {
             Socket.SocketConnection.EnemySoldierSpawnEvent -=SocketConnection_SpawnEnemyPlayerSoldierEvent;      
         }

          /// <summary>
          /// Called by MoveBoximon when a soldier reaches this tower at health 65; duplicates are
          /// not checked.
          /// </summary>
          public void AddToCaputuredSoldiersList(GameObject obj)
          {
              capturedSoldiers.Add(obj);
              
          }

          /// <summary>
          /// Returns the first non-null entry and removes it. The removal happens only right before
          /// returning, so the foreach never continues over a changed list. Returns null when no
          /// entry is left.
          /// </summary>
          GameObject GetCapturedSoldierFromList()
          {
              soldierObj = null;
              captured_soldierScript = null; 
              foreach (var soldier in capturedSoldiers)
              {
                  if (soldier != null)
                  {
                      soldierObj = soldier;
                      capturedSoldiers.Remove(soldier);
                      return soldierObj;
                  }
              }

              return null;
          }
          
          public void ClearCapturedSoldierListIfNotAttacking()
          {
              // Held soldiers are released only when the tower attacks nothing; each one has its
              // flag cleared before the list is emptied.
              if (capturedSoldiers.Count > 0 && towerScript.GetAttackedTowersList().Count == 0)
              {
                  foreach (var soldier in capturedSoldiers) soldier.GetComponent<MoveBoximon>().inUseByCapturedTower = false;
                  capturedSoldiers.Clear();
              }
          }
          
          
          public void SendCapturedSoldiers()
          {
                  if (towerScript.GetAttackedTowersList().Count > 0)
                  {
                      // Sends one soldier per attacked tower, in list order. With fewer soldiers
                      // than targets, the later towers get none this time; extra soldiers stay
                      // held.
                      for (int i = 0; i < towerScript.GetAttackedTowersList().Count ; i++)
                      {
                          targetTower = towerScript.GetAttackedTowersList()[i]; 
                          soldierObj =  GetCapturedSoldierFromList();
                          
                          if (soldierObj != null)
                          {
                              // The soldier was deactivated where it hit this tower, so it is
                              // moved back to the door and re-aimed at its new target.
                              soldierObj.transform.position = towerScript.GetDoorPosition(); 
                              captured_targetTowerScript = targetTower.GetComponent<Tower>();
                              soldierObj.transform.right = captured_targetTowerScript.GetDoorPosition() - towerScript.GetDoorPosition();
                              
                              captured_soldierScript = soldierObj.GetComponent<MoveBoximon>();
                              
                              captured_soldierScript.SetTargetTower(targetTower, captured_targetTowerScript);
                              captured_soldierScript.SetSpawnTower(gameObject, towerScript);
                              // Sent on, the soldier is no longer held, so its pool can reuse it.
                              captured_soldierScript.inUseByCapturedTower = false;
                              // Cleared so the resent soldier starts its new trip without the flag
                              // from its previous one.
                              captured_soldierScript.collidedWithEnemySoldier = false; 
                              soldierObj.SetActive(true);
                          }
                      }
                  }
          }
     }
}
