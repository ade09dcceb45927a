/*
 * Keeps the first UIManager to wake in a static field. A later one destroys only its own
 * component.
 */
using CallBreak.GamePlay;
using UnityEngine;

namespace CallBreak.GamePlay
{
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != null)
        {
            Destroy(this);
        }
    }
}
}
