/*
 * Switches the board between two mode objects: only the exact string "pointGame" shows the
 * point-game object, and any other value, null included, shows the classic one.
 */
using UnityEngine;

public class SetPlayingMode : MonoBehaviour
{
    public static SetPlayingMode Instance;
    public GameObject classicMode;
    public GameObject pointGameMode;

    private void Awake()
    {
        Instance = this;
    }

    public void SetMode(string playingName)
    {
        if (playingName == "pointGame")
        {
            classicMode.SetActive(false);
            pointGameMode.SetActive(true);
        }
        else
        {
            classicMode.SetActive(true);
            pointGameMode.SetActive(false);
        }
    }


}
