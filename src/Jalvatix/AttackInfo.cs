/*
 * Stores the door positions of a spawn tower and a target tower, each copied from that tower's
 * GetDoorPosition when its setter is called and returned unchanged by the two getters.
 */
using UnityEngine;

namespace Jalvatix
{
    public class AttackInfo : MonoBehaviour
    {
        [SerializeField] private Vector3 targetTowerPos;
        [SerializeField] private Vector3 spawnTowerPos;



        public void SetTargetTower(Tower targetTowerScript)
        {
            targetTowerPos = targetTowerScript.GetDoorPosition();
        }
        public void SetSpawnTower(Tower spawnTowerScript)
        {
            spawnTowerPos = spawnTowerScript.GetDoorPosition();
        }
        public Vector3 GetTargetTowerPos() { return targetTowerPos; }
        public Vector3 GetSpawnTowerPos() { return spawnTowerPos; }


    }
}
