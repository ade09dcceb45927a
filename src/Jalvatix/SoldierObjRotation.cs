/*
 * Shows the running sprite that matches the direction from the soldier's spawn tower to its target
 * tower, switching one of eight child objects on and the others off each frame. The direction
 * comes from AttackInfo's two tower positions, not from actual movement. It therefore stays fixed
 * for a whole trip and changes only when the towers are reassigned.
 */
using UnityEngine;


namespace Jalvatix {
    public class SoldierObjRotation : MonoBehaviour { 
        [SerializeField] private AttackInfo attackInfoScript;
        private Vector3 direction;
    #region RunAnimations
        [SerializeField] private GameObject downRun;
        [SerializeField] private GameObject downRightRun;
        [SerializeField] private GameObject downLeftRun;
        [SerializeField] private GameObject topRun;
        [SerializeField] private GameObject topRightRun;
        [SerializeField] private GameObject topLeftRun;
        [SerializeField] private GameObject rightRun;
        [SerializeField] private GameObject leftRun;
        #endregion
        private void Update()
        {
            // Target minus spawn: a target 5 units straight above the spawn gives (0, 5), an angle
            // of 90, and only topRun active.
            direction = attackInfoScript.GetTargetTowerPos() - attackInfoScript.GetSpawnTowerPos();
            float angle = Mathf.Atan2(direction.y, direction.x)* Mathf.Rad2Deg;
            AngleCheckAndSpriteChange(angle); 
        }

        private void AngleCheckAndSpriteChange(float angle) 
        {
            // Every object gets an explicit on or off each frame, so no earlier sprite stays lit;
            // at a shared edge such as -60 or 20, both neighbours are on together.
            if (angle <= -60f && angle >= -120f)
            {   
                downRun.SetActive(true); 
            }
            else {
                downRun.SetActive(false); 
            }
        
             if (angle <= -120f && angle >= -160f)
             {
                  downLeftRun.SetActive(true); 
             }
             else {
                  downLeftRun.SetActive(false); 
             }
        
             // Left takes both ends of the Atan2 range, from 160 to 180 and from -180 to -160.
             if (angle <= -160 || angle >=160)
             { 
                  leftRun.SetActive(true); 
             }
             else {
                  leftRun.SetActive(false); 
             }
                       
        
             if (angle <= -20f  &&  angle >= -60f)
             {
                  downRightRun.SetActive(true); 
             }
             else {
                  downRightRun.SetActive(false); 
             } 
             
             if (angle <= 20f && angle >= -20f)  
             {
                  rightRun.SetActive(true);
             }
             else {
                  rightRun.SetActive(false); 
             } 
        
             if (angle >= 20f &&angle <= 60f)
             {
                  topRightRun.SetActive(true); 
             }
             else {
                  topRightRun.SetActive(false); 
             }
             
             if (angle >= 60f && angle <= 120f)
             {
                  topRun.SetActive(true); 
             }
             else {
                  topRun.SetActive(false); 
             }
             
             if (angle >= 120f && angle <= 160f)
             {
                  topLeftRun.SetActive(true); 
             }
             else {
                  topLeftRun.SetActive(false); 
             }
            
        }
    }
}
