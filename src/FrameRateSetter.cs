/*
 * Requests sixty frames per second as soon as its object wakes.
 */
using UnityEngine;

public class FrameRateSetter : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
}
