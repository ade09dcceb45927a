/*
 * Each frame turns this object about the Z axis so its local right points from the soldier's spawn
 * tower to its target tower, using positions from the parent's AttackInfo; a direction of (3, 3)
 * gives 45 degrees.
 */
using UnityEngine;
namespace Jalvatix
{
    public class SoldierSpriteRotation : MonoBehaviour
    {
        [SerializeField]
        private GameObject soldierParentObject;
        private AttackInfo attackInfoScript; 
        private Vector3 targetTowerPos;
        private Vector3 spawnTowerPos;
        void Start()
        {
            attackInfoScript = soldierParentObject.GetComponent<AttackInfo>(); 
        }
        void Update()
        {
            targetTowerPos = attackInfoScript.GetTargetTowerPos();
            spawnTowerPos = attackInfoScript.GetSpawnTowerPos();
        
           
            Vector3 direction = targetTowerPos - spawnTowerPos ; 
        
            float angle = Mathf.Atan2(direction.y,direction.x) * Mathf.Rad2Deg; 
        
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward); 
        
        }
    }
}
