/*
 * Draws and updates the line for an opponent's attack between the door positions of two towers.
 * GameManager instantiates the object and then calls SetAttackingTowerInfo and
 * SetAttackedTowerInfo. Update does nothing until both towers are set. In the first frame after
 * that, it registers the attacked tower with the attacking tower and hides the indicator. Each
 * later frame redraws the line, cutting it at the midpoint while the two towers attack each other.
 * A LineCutEvent from the socket that names both towers unregisters the attack and destroys this
 * object.
 */
using Jalvatix.Socket;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Jalvatix
{
    public class EnemyLinePrefab : MonoBehaviour
    {
        #region Variables

        [SerializeField] private LineRenderer lineRenderer;
        [SerializeField] private GameObject attackingTower;
        [SerializeField] private GameObject attackedTower;
        private Tower attackingTowerScript;
        private Tower attackedTowerScript;
        [SerializeField] private GameObject lineIndicator;
        [SerializeField] private Vector3 attackedTowerPos;
        [SerializeField] private Vector3 attackingTowerPos;
        [SerializeField] private bool lineDrawn;
        [SerializeField] private bool snappedToTower;
        [SerializeField] private bool isAttacking;
        /// <summary>
        /// Z depth written into both ends every frame, so the line sits on one fixed layer whatever
        /// z came in with the tower positions.
        /// </summary>
        [SerializeField] private float lineOffset;
        /// <summary>
        /// Stays true while scans keep finding and destroying a matching line; the first scan that
        /// finds none clears it, and later frames skip the scan.
        /// </summary>
        [SerializeField] private bool checkOnce = true;

        private List<GameObject> attackedTowerList;
        private List<GameObject> attackedTowerLineList;
        private string tagToCompare;
        private LineRenderer lineRender;

        #endregion
        #region Start
        void Start()
        {
            // Paired with the unsubscribe in OnDestroy, so a destroyed line stops receiving cut
            // events from the static event.
            SocketConnection.LineCutEvent += SocketConnection_LineCutEvent;
        }
        #endregion

        #region Update
        void Update()
        {
            if(!lineDrawn) //let Line Render once
            {
                // Both towers come from the two setter calls; on frames before those calls this
                // branch is skipped and nothing is drawn.
                if(!snappedToTower && attackingTower != null && attackedTower != null) //Till line isn't snapped to any of the towers or it hasn't been Drawn, Keep Drawing
                {
                    snappedToTower = true;
                    // Records attackedTower in the attacking tower's list; the mutual-attack test
                    // below reads the same kind of list on the attacked tower, so a line drawn the
                    // other way sees this entry.
                    attackingTowerScript.AddToAttackedTowersList(attackedTower); //To stop repetitive line Drawing
                    lineIndicator.SetActive(false);
                    lineDrawn = true;
                }
            }
            else if(lineDrawn) // update The position if another Player Touches and see If the Line has to be Destroyed
            {
                // Forces both ends to the lineOffset depth before the endpoints are written.
                attackingTowerPos.z = lineOffset;
                attackedTowerPos.z = lineOffset;
                lineRenderer.SetPosition(0, attackingTowerPos);
                lineRenderer.SetPosition(1, attackedTowerPos);

                attackedTowerList = attackedTowerScript.GetAttackedTowersList();
                if(attackedTowerList != null)
                {
                    // Uses the tag opposite to the attacker's: a 'Tower' attacker expects an
                    // 'EnemyTower' target and vice versa, so a target that changed sides fails the
                    // test below.
                    if(attackingTower.CompareTag("Tower"))
                    {
                        tagToCompare = "EnemyTower";
                    }
                    else
                    {
                        tagToCompare = "Tower";
                    }

                    // Mutual attack means the attacked tower also lists the attacking tower as its
                    // own target and is still on the other side.
                    if(attackedTowerList.Contains(attackingTower) && attackedTower.CompareTag(tagToCompare))
                    {
                        isAttacking = true;
                    }
                    else
                    {
                        isAttacking = false;
                        // Otherwise it tries to remove a line of the attacked tower that ends at
                        // this line's start.
                        DestroyPreviousLineOfSameTowerTag(attackedTowerList);
                    }
                }
                else if(attackedTowerList == null)
                {
                    isAttacking = false;
                }

                if(isAttacking)
                {
                    // While both towers attack each other, the line stops at the midpoint; for
                    // example, ends at (0,0) and (4,2) give the end point (2,1,lineOffset).
                    lineRenderer.SetPosition(1, GetCenterPointOfGameObjects(attackedTowerPos, attackingTowerPos));
                }
                else 
                {
                    attackedTowerPos.z = lineOffset;
                    lineRenderer.SetPosition(1, attackedTowerPos);
                }
            }
        }
        #endregion

        #region SocketEvent
        private void OnDestroy()
        {
            SocketConnection.LineCutEvent -= SocketConnection_LineCutEvent;
        }

        /// <summary>
        /// Must be called before the first Update that should draw the line; the position is both
        /// the line's start and the match key in DestroyPreviousLineOfSameTowerTag.
        /// </summary>
        public void SetAttackingTowerInfo(GameObject attackingTower, Vector3 attackingTowerPos, Tower attackingTowerScript)
        {
            this.attackingTower = attackingTower;
            this.attackingTowerPos = attackingTowerPos;
            this.attackingTowerScript = attackingTowerScript;
        }

        public void SetAttackedTowerInfo(GameObject attackedTower, Vector3 attackedTowerPos, Tower attackedTowerScript)
        {
            this.attackedTower = attackedTower;
            this.attackedTowerPos = attackedTowerPos;
            this.attackedTowerScript = attackedTowerScript;
        }

        public GameObject GetAttackedTower()
        {
            return attackedTower;
        }

        #endregion

        /// <summary>
        /// Searches the attacked tower's in-use lines for one whose end equals this line's start,
        /// which is a line drawn toward the attacking tower. On a match it removes the attacking
        /// tower from the attacked tower's list, destroys that line and returns early, which leaves
        /// checkOnce true.
        /// </summary>
        private void DestroyPreviousLineOfSameTowerTag(List<GameObject> attackedTowerList)
        {
            if(checkOnce)
            {
                foreach(GameObject checkTower in attackedTowerList)
                {
                    if(checkTower == attackingTower)
                    {
                        attackedTowerLineList = attackedTowerScript.GetInUseLines();
                        foreach(GameObject line in attackedTowerLineList)
                        {
                            lineRender = line.GetComponent<LineRenderer>();
                            if(lineRender.GetPosition(1) == attackingTowerPos)
                            {
                                attackedTowerScript.RemoveFromAttackedTowerList(checkTower);
                                Destroy(line);
                                return;
                            }
                        }
                    }
                }
                checkOnce = false;
            }
        }

        private Vector3 GetCenterPointOfGameObjects(Vector3 position1, Vector3 position2)
        {
            // Averages x and y only; z is always lineOffset, for example (0,0,5) and (4,2,9) give
            // (2,1,lineOffset).
            return new Vector3((position1.x + position2.x) / 2, (position1.y + position2.y) / 2 , lineOffset);
        }

        private void SocketConnection_LineCutEvent()
        {
            // Reads the latest parsed linecut payload from the socket singleton. Every live enemy
            // line receives this event, and only the line whose two tower names both match
            // unregisters itself and is destroyed.
            Linecut linecut = SocketConnection.Instance.root.jsonData.linecut;
            if(linecut.attacking_tower == attackingTower.name && linecut.attacked_tower == attackedTower.name)
            {
                attackingTowerScript.RemoveFromAttackedTowerList(attackedTower);
                Destroy(gameObject);
            }
        }
    }   
}
