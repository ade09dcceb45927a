/*
 * Moves this object to the GameManager's mouse position every frame and turns its trail and circle
 * collider on only while swiping is true, so the collider can cut lines only during a swipe.
 */
using UnityEngine;

namespace Jalvatix
{
    [RequireComponent(typeof(TrailRenderer), typeof(CircleCollider2D))]
    public class MousePoint : MonoBehaviour
    {
        #region Private Fields

        [SerializeField] private TrailRenderer trail;
        [SerializeField] private CircleCollider2D col;
        public bool swiping;
        [SerializeField] private LayerMask layerMask;

        private GameManager gameManager;
        private Vector3 mousePos;
        #endregion

        #region Private Functions
        void Awake()
        {
            // Both start off so nothing is drawn or hit before the first Update reads swiping.
            trail.enabled = false;
            col.enabled = false;
            gameManager = GameManager.gameManagerInstanance;
        }

        void Update()
        {
            mousePos = gameManager.GetMousePosition();
            transform.position = mousePos;
            UpdateComponents();
        }
        void UpdateComponents()
        {
            trail.enabled = swiping;
            col.enabled = swiping;
        }
        #endregion
    }


}
