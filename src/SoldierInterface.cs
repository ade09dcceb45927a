/*
 * Declares what a soldier behaviour must provide: moving a 2D rigidbody forward, setting spawn and
 * target towers, and returning a speed that depends on the spawn tower.
 */
using UnityEngine;

public interface SoldierInterface
{
    public void MoveForward(Rigidbody2D rb, float speed,GameObject soldierobj);

    //Spawn Tower settings
    public void SetSpawnTower(GameObject spawnTower,GameObject towerToSet);

    //Target Tower settings
    public void SetTargetTower(GameObject targetTower, GameObject targetTowerToSet);

    public float ChangeSpeedRelativeToTowerHealth(GameObject spawnTower, float speed);


}
