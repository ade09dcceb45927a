/*
 * Drives the "username taken" panel. Start hides it and subscribes to UsernameTakenEvent, which
 * plays the open animation. Once GameManager reports the game started, the panel plays its close
 * animation and turns itself off half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Jalvatix
{
    public class UsernameTaken : MonoBehaviour
    { 
        private Animator animator;
        void Start()
        {
            animator = GetComponent<Animator>();
            Socket.SocketConnection.UsernameTakenEvent += SocketConnection_UsernameTakenEvent;
            gameObject.SetActive(false);
        }
        void Update()
        {
            // While the panel is active after the game starts, this runs every frame until the
            // deactivation lands, setting the trigger and starting another coroutine each time.
            if (gameObject.activeInHierarchy && GameManager.gameManagerInstanance.GetGameStart()) 
            {
                Close_UsernameTakenPanel();
            }
        }

        public void Close_UsernameTakenPanel()
        {
            animator.SetTrigger("CloseUsername");
            StartCoroutine(DeactivateUsernameTakenPanel());
        }
        public void SocketConnection_UsernameTakenEvent()
        {
            animator.SetTrigger("OpenUsername");
        }
        void OnDestroy()
        {
            Socket.SocketConnection.UsernameTakenEvent -= SocketConnection_UsernameTakenEvent;
        }
        IEnumerator DeactivateUsernameTakenPanel()
        {
            yield return new WaitForSeconds(0.5f);
            gameObject.SetActive(false);
        }
    }
}
