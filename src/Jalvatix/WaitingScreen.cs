/*
 * Shows the waiting panel while no opponent name is known, except while the app start screen is
 * up, and hides it once GetSecondUser returns a name; the check runs every frame.
 */
using UnityEngine;
namespace Jalvatix
{
    public class WaitingScreen : MonoBehaviour
    {
        [SerializeField] GameObject waitingScreen;
        GameObject appStartScreen;
        void Start()
        {
            // FindObjectOfType returns only active objects, so AppStart must be active when Start
            // runs, or reading gameObject here throws.
            appStartScreen = FindObjectOfType<AppStart>().gameObject;
        }
        void Update()
        {
            if (string.IsNullOrEmpty(GameManager.gameManagerInstanance.GetSecondUser()) || string.IsNullOrWhiteSpace(GameManager.gameManagerInstanance.GetSecondUser()))
            {
                if (appStartScreen.activeInHierarchy)
                {
                    HideWaitingScreen();
                }
                else
                {
                    ShowWaitingScreen();
                }
            }
            else
            {
                HideWaitingScreen();
            }
        }
        private void ShowWaitingScreen()
        {
            waitingScreen.SetActive(true);
        }
        void HideWaitingScreen()
        {
            waitingScreen.SetActive(false);
        }
    }
}
