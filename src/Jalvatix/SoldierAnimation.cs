/*
 * Picks a running animation from the direction the soldier actually moved since the previous
 * frame. The position change is turned into an angle in degrees between -180 and 180, and that
 * angle sets one of eight Animator triggers every frame.
 */
using UnityEngine;

namespace Jalvatix
{
    public class SoldierAnimation : MonoBehaviour
    {
        
        private Animator animator;
        private MoveBoximon moveBoximonScript;
        private Vector2 direction; 
        private Vector2 lastPosition;
        void Start()
        {
            // The Animator sits on a child object; GetAnimator hands this same reference to other
            // scripts.
            animator = GetComponentInChildren<Animator>(); 
            moveBoximonScript = GetComponent<MoveBoximon>(); 
            lastPosition = transform.position;
        }
        void Update()
        {
            // direction is the latest movement since the previous frame; before any movement it
            // stays at zero, and Atan2(0, 0) is 0, which falls in the Right band.
            Vector2 position = transform.position;
            if (position != lastPosition)
            {
                direction = position - lastPosition;
            }
            lastPosition = position;
            float angle = Mathf.Atan2(direction.y,direction.x) * Mathf.Rad2Deg; 
            TriggerAnimation(angle); 
        }
        

        public Animator GetAnimator()
        {
            return animator; 
        }

        void TriggerAnimation (float angle) {
                       // Neighbouring bands share their edges, so an angle exactly on one, such as
                       // -80 or 170, sets both triggers in the same frame; moving straight down
                       // gives -90 and only Down.
                       if (angle <= -80 && angle >= -100)
                       {   
                           animator.SetTrigger("Down");
                       }
            
                        if (angle <= -100 && angle >= -170)
                        {
                             animator.SetTrigger("DownLeft");
                        }
            
                        // Atan2 flips sign at due left, so Left takes both ends of the range: 175
                        // and -175 both land here.
                        if (angle <= -170 || angle >=170)
                        { 
                             animator.SetTrigger("Left");
                        }
            
                        if (angle <= -10  &&  angle >= -80)
                        {
                             animator.SetTrigger("DownRight");
                        }
            
                        if (angle <= 10 && angle >= -10)  
                        {
                             animator.SetTrigger("Right"); 
                        } 
            
                        if (angle >= 10 && angle <= 80)
                        {
                             animator.SetTrigger("UpRight");
                        }
            
                        // Top covers 80 to 110 and UpLeft starts at 110, so a move at 100 degrees
                        // still plays Top.
                        if (angle >= 80 && angle <= 110)
                        {
                             animator.SetTrigger("Top");
                        }
                        
                        if (angle >= 110 && angle <= 170)
                        {
                             animator.SetTrigger("UpLeft");
                        }
        }
    }
}
