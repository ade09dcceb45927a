/*
 * Implements SoldierInterface movement for a light soldier: MoveForward drives a 2D rigidbody
 * along the object's local right axis, and ChangeSpeedRelativeToTowerHealth picks a speed from the
 * health of the tower the soldier came from.
 */
using DG.Tweening;
using Jalvatix;
using UnityEngine;

namespace Jalvatix
{
    public class LightWeightSoldier : SoldierInterface
    {
        public void MoveForward(Rigidbody2D rb, float speed, GameObject soldierobj)
        {
            // Velocity is speed scaled by the fixed time step, so speed 120 with a 0.02 step gives
            // 2.4 units per second; once the game is over the body is stopped instead.
            if (!GameManager.gameManagerInstanance.gameOver)
                rb.velocity = speed * Time.fixedDeltaTime * soldierobj.transform.right;
            else
                rb.velocity = Vector3.zero;
        }
        public void SetSpawnTower(GameObject spawnTower, GameObject towerToSet)
        {
            spawnTower = towerToSet;
        }
        public void SetTargetTower(GameObject targetTower, GameObject targetTowerToSet)
        {
            targetTower = targetTowerToSet;
        }

        public float ChangeSpeedRelativeToTowerHealth(GameObject spawnTower, float speed)
        {
            // The incoming speed is ignored: health 1 to 9 gives 100, 10 to 29 gives 120, 30 to 44
            // gives 130, 45 to 64 gives 140, exactly 65 gives 150, and anything else, including a
            // null tower, falls through to 100.
            if (spawnTower != null)
            {
                int Health = spawnTower.GetComponent<Tower>().GetTowerHealth();

                if (Health > 0 && Health < 10)
                {
                    speed = 100f;
                    return speed;
                }
                else if (Health >= 10 && Health < 30)
                {
                    speed = 120f;
                    return speed;
                }
                else if (Health >= 30 && Health < 45)
                {
                    speed = 130f;
                    return speed;
                }
                else if (Health >= 45 && Health < 65)
                {
                    speed = 140f;
                    return speed;
                }
                else if (Health == 65)
                {
                    speed = 150f;
                    return speed;
                }

            }
            speed = 100f;
            return speed;
        }


    }
}
