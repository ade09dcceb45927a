/*
 * Controls one attack line dragged out from the attacking tower that GameManager reports. While
 * the button is held, SnapToTowerInRange moves the line's end to the mouse or to a nearby tower
 * door and raycasts for obstacles; on release a valid new target is added to the attacking tower's
 * attack list and announced through SocketConnection, and anything else destroys the line. Once
 * drawn, each Update checks whether the target attacks back and casts along the line for the swipe
 * point that cuts it.
 */
using Jalvatix.Socket;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Jalvatix {
    public class LinePrefab : MonoBehaviour {

        #region Private Fields

        [SerializeField] private LineRenderer lineRenderer;
        Tower attackingTowerScript;
        Tower attackedTowerScript;
        [SerializeField] private LayerMask layerMask;
        [SerializeField] private LayerMask MousePointlayerMask;
        [SerializeField] private LineIndicator lineIndicatorScript;
        [SerializeField] private SpriteRenderer lineIndicator_SpriteRenderer;
        GameObject attackedTower;
        GameObject attackingTower;
        Vector3 mousePos;
        Vector3 attackingTowerPos;
        Vector3 attackedTowerPos;
        /// <summary>
        /// Splits Update into a dragging phase and a drawn phase; it is never reset, so a drawn
        /// line stays drawn until destroyed.
        /// </summary>
        [SerializeField] private bool isLineDrawn = false;
        /// <summary>
        /// Set by SnapToTowerInRange on every return path and read on release to decide whether the
        /// line is kept.
        /// </summary>
        [SerializeField] private bool isSnappedToTower = false;
        /// <summary>
        /// Set when the mouse-following line crosses an Obstacle; it turns the indicator red and
        /// blocks the snap branch on the next frame.
        /// </summary>
        [SerializeField] private bool hasObstacle = false;
        /// <summary>
        /// True while the target tower attacks back from the opposing side, which makes the line
        /// end at the midpoint.
        /// </summary>
        public bool isAttacking = false;
        [SerializeField] private float lineOffset;
        [SerializeField] private float snapRadius;
        List<GameObject> attackingTowersList;
        List<GameObject> attackedTowerList;
        List<GameObject> attackedTowerLineList;
        [SerializeField] private List<GameObject> Towers = new List<GameObject>();
        private string tagToCompare;
        private RaycastHit2D mouseCollisionHit;
        private RaycastHit2D[] hits;
        private LineRenderer lineRender;
        /// <summary>
        /// Lets DestroyPreviousLineOfSameTowerTag keep scanning until one scan finishes without
        /// finding a reverse line.
        /// </summary>
        [SerializeField] private bool checkOnce = true;

        #endregion

        #region Function Variables

        private float shortestDistance;
        private GameObject nearestTower;
        private Vector2 dir;
        private float rayDistance;
        private float distanceToTower;

        #endregion

        #region Private Functions

        /// <summary>
        /// Both ends start at the attacking tower's door, giving a zero-length line; the attacking
        /// tower must already be set in GameManager when this line is created.
        /// </summary>
        void Start() {
            Towers = TowerListInScene.Instance.GetAListOfTowersInScene();
            attackingTower = GameManager.gameManagerInstanance.GetAttackingTower();
            attackingTowerScript = attackingTower.GetComponent<Tower>();
            attackingTowerPos = attackingTowerScript.GetDoorPositionV3();
            lineRenderer.SetPosition(0, attackingTowerPos);
            lineRenderer.SetPosition(1, attackingTowerPos);
        }
        void Update() {
            if (!isLineDrawn)
            {
                //Getting mousepos in every frame
                mousePos = GameManager.gameManagerInstanance.GetMousePosition();

                // While held, the indicator is recoloured and the target re-picked every frame, so
                // attackedTower holds the pick from the last frame the button was down.
                if (Input.GetMouseButton(0))
                {
                    SetLineIndicatorColor();
                    attackedTower = SnapToTowerInRange();
                }
                if (Input.GetMouseButtonUp(0))
                {
                    if (isSnappedToTower)
                    {
                        attackingTowersList = attackingTowerScript.GetAttackedTowersList();
                        attackedTowerScript = attackedTower.GetComponent<Tower>();
                        attackedTowerPos = attackedTowerScript.GetDoorPositionV3();

                        if (attackedTowerPos == attackingTowerPos)
                        {
                            Destroy(this.gameObject);
                            return;
                        }
                        // A tower already in the attacking list would be attacked twice, so the
                        // duplicate line is dropped.
                        if (attackingTowersList.Contains(attackedTower))
                        {
                            Destroy(this.gameObject);
                            return;
                        }
                        attackingTowerScript.AddToAttackedTowersList(attackedTower);
                        lineIndicatorScript.gameObject.SetActive(false);
                        isLineDrawn = true;

                        //Sound Function
                        AudioManager.Instance.PlayLineDrawn();

                        SocketConnection.Instance.SendDataToSocket(LineInfo());
                    }
                    else
                        Destroy(this.gameObject);
                }
            }
            else if (isLineDrawn)
            {
                attackedTowerList = attackedTowerScript.GetAttackedTowersList();
                // A cut destroys this object only at the end of the frame, so the rest of this
                // Update still runs after it.
                CheckForMousePointCollision();
                if (attackedTowerList != null)
                {
                    // The opposing tag comes from the attacker: a Tower attacker opposes
                    // EnemyTower, and any other attacker, including one tagged EnemyTower, opposes
                    // Tower.
                    if (attackingTower.CompareTag("Tower")) tagToCompare = "EnemyTower";
                    else tagToCompare = "Tower";

                    // Example: if A attacks B and B's list also holds A, with A tagged Tower and B
                    // tagged EnemyTower, both lines meet in the middle; if both were tagged Tower,
                    // the reverse line is removed instead.
                    if (attackedTowerList.Contains(attackingTower) && attackedTower.CompareTag(tagToCompare))
                    {
                        isAttacking = true;
                    }
                    else
                    {
                        isAttacking = false;
                        DestroyPreviousLineOfSameTowerTag(attackedTowerList);
                    }
                }
                else if (attackedTowerList == null)
                {
                    isAttacking = false;
                }

                if (isAttacking)
                {
                    lineRenderer.SetPosition(1, GetCenterPointOfGameObjects(attackedTowerPos, attackingTowerPos));
                }
                else
                {
                    lineRenderer.SetPosition(1, attackedTowerPos);
                }
            }

        }

        void SetLineIndicatorColor()
        {
            if (hasObstacle)
            {
                lineIndicator_SpriteRenderer.color = Color.red;
            }
            else
            {
                Color customColor;
                if (ColorUtility.TryParseHtmlString("#58B9F8", out customColor))
                {
                    lineIndicator_SpriteRenderer.color = customColor;
                }
            }
        }
        /// <summary>
        /// Returns the tower the line should end on, or null, and sets isSnappedToTower to match.
        /// It first finds the door nearest the mouse among all other towers; for example, with
        /// snapRadius 1.5 a door 1.2 away is snapped to directly, while a door 2.0 away leaves the
        /// line following the mouse.
        /// </summary>
        GameObject SnapToTowerInRange()
        {

            shortestDistance = Mathf.Infinity;
            nearestTower = null;
            foreach (var tower in Towers)
            {
                if (tower != attackingTower)
                {
                    distanceToTower = Vector3.Distance(mousePos, tower.GetComponent<Tower>().GetDoorPosition());
                    if (distanceToTower < shortestDistance)
                    {
                        shortestDistance = distanceToTower;
                        nearestTower = tower;
                    }
                }
            }

            // Snapping directly is skipped while hasObstacle is set, so the next frame takes the
            // mouse-following branch, which clears the flag and tests again.
            if (nearestTower != null && shortestDistance <= snapRadius && !hasObstacle)
            {
                lineRenderer.SetPosition(1, nearestTower.GetComponent<Tower>().GetDoorPositionV3());
                dir = lineRenderer.GetPosition(1) - lineRenderer.GetPosition(0);
                rayDistance = Vector3.Magnitude(lineRenderer.GetPosition(1) - lineRenderer.GetPosition(0));
                // The ray runs 0.5 past the door point so a collider lying just beyond the end is
                // still reported.
                hits = Physics2D.RaycastAll(attackingTowerPos, dir, rayDistance + 0.5f, layerMask);
                foreach (var hit in hits)
                {
                    // Hits on the attacking tower, this line and other objects named Line(Clone)
                    // are ignored; the first remaining hit decides.
                    if (hit.collider.gameObject != attackingTower && hit.collider.gameObject != this.gameObject && hit.collider.gameObject.name != "Line(Clone)")
                    {
                        // Anything other than the nearest tower blocks the snap, including another
                        // tower lying in between.
                        if (hit.collider.gameObject.CompareTag("Obstacle") || hit.collider.gameObject != nearestTower)
                        {
                            isSnappedToTower = false;
                            return null;
                        }
                        else if (hit.collider.gameObject == nearestTower)
                        {
                            isSnappedToTower = true;
                            return nearestTower;
                        }
                    }
                }

                hasObstacle = false;
                isSnappedToTower = true;
                return nearestTower;
            }
            else
            {

                hasObstacle = false;
                // Outside snap range the end follows the mouse at lineOffset depth, and the same
                // ray is cast to look for obstacles or a tower crossed along the way.
                mousePos.z = lineOffset;
                lineRenderer.SetPosition(1, mousePos);
                rayDistance = Vector3.Magnitude(lineRenderer.GetPosition(1) - lineRenderer.GetPosition(0));
                dir = lineRenderer.GetPosition(1) - lineRenderer.GetPosition(0);
                hits = Physics2D.RaycastAll(attackingTowerPos, dir, rayDistance + 0.5f, layerMask);
                foreach (var hit in hits)
                {
                    if (hit.collider.gameObject != attackingTower && hit.collider.gameObject != this.gameObject && hit.collider.gameObject.name != "Line(Clone)")
                    {
                        if (hit.collider.gameObject.CompareTag("Obstacle"))
                        {
                            hasObstacle = true;
                            break;
                        }
                        else if (hit.collider.gameObject.CompareTag("Tower") || hit.collider.gameObject.CompareTag("EnemyTower") || hit.collider.gameObject.CompareTag("Unclaimed"))
                        {
                            // A tower crossed by the free line is snapped to even when it is
                            // farther than snapRadius from the mouse.
                            lineRenderer.SetPosition(1, hit.collider.gameObject.GetComponent<Tower>().GetDoorPositionV3());
                            isSnappedToTower = true;
                            return hit.collider.gameObject;
                        }
                    }
                }
            }
            isSnappedToTower = false;
            return null;
        }

        /// <summary>
        /// Midpoint of two positions in x and y with z forced to lineOffset; (0,0) and (4,2) give
        /// (2,1,lineOffset).
        /// </summary>
        Vector3 GetCenterPointOfGameObjects(Vector3 position1, Vector3 position2)
        {
            return new Vector3((position1.x + position2.x) / 2, (position1.y + position2.y) / 2, lineOffset);

        }

        public GameObject GetAttackedTower() { return attackedTower; }

        /// <summary>
        /// When a tower of the same side attacks back, removes the older reverse line: it searches
        /// the attacked tower's in-use lines for one ending on the attacking tower's door, takes
        /// the attacking tower out of the attacked tower's list and destroys that line. A match
        /// returns before checkOnce is cleared, while a full scan with no match clears it so later
        /// frames skip the search.
        /// </summary>
        void DestroyPreviousLineOfSameTowerTag(List<GameObject> attackedTowerList)
        {
            if (checkOnce)
            {
                Debug.Log("destroy previous line function was called ");
                foreach (var attackedTower in attackedTowerList)
                {
                    if (attackedTower == attackingTower)
                    {
                        attackedTowerLineList = attackedTowerScript.GetInUseLines();
                        foreach (var towerLine in attackedTowerLineList)
                        {
                            lineRender = towerLine.GetComponent<LineRenderer>();
                            if (lineRender.GetPosition(1) == attackingTowerScript.GetDoorPositionV3())
                            {
                                attackedTowerScript.RemoveFromAttackedTowerList(attackedTower);
                                Destroy(towerLine);
                                return;
                            }
                        }
                    }
                }
                checkOnce = false;
            }
        }

        /// <summary>
        /// Casts along exactly the drawn segment, with no extra length, against
        /// MousePointlayerMask; MousePoint enables its collider only while swiping, so a cut needs
        /// an active swipe across the line.
        /// </summary>
        private void CheckForMousePointCollision()
        {
            rayDistance = Vector3.Magnitude(lineRenderer.GetPosition(1) - lineRenderer.GetPosition(0));
            dir = lineRenderer.GetPosition(1) - lineRenderer.GetPosition(0);
            mouseCollisionHit = Physics2D.Raycast(attackingTowerPos, dir, rayDistance, MousePointlayerMask);
            if (mouseCollisionHit && mouseCollisionHit.collider.CompareTag("MousePoint"))
            {
                Debug.Log(mouseCollisionHit.collider.tag);
                // The cut is sent to the server before the target is removed from the attacking
                // tower's list and the line is destroyed.
                SocketConnection.Instance.SendDataToSocket(LineCutInfo());
                AudioManager.Instance.PlayLineCutAudio();
                attackingTowerScript.RemoveFromAttackedTowerList(attackedTower);

                Destroy(this.gameObject);
            }
        }
        #endregion

        #region Google Functions

        /// <summary>
        /// Payload sent when a line is placed, naming both towers by their GameObject names.
        /// </summary>
        internal JSONObject LineInfo()
        {
            JSONObject js = new JSONObject();
            js.AddField("event_name", "attackInfo");
            js.AddField("username", GameManager.gameManagerInstanance.GetUsername());
            js.AddField("AttackingTower", attackingTower.name);
            js.AddField("AttackedTower", attackedTower.name);
            return js;
        }

        internal JSONObject LineCutInfo()
        {
            JSONObject js = new JSONObject();
            js.AddField("event_name", "lineCutInfo");
            js.AddField("username", GameManager.gameManagerInstanance.GetUsername());
            js.AddField("AttackingTower", attackingTower.name);
            js.AddField("AttackedTower", attackedTower.name);
            return js;
        }

        #endregion
    }

}
