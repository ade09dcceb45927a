/*
 * Lobby menu: Start unlocks the two-, four- and six-player buttons, PlayButton locks all three,
 * and how-to-play sets tutorial mode on GameManager before loading the Rummy scene.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

namespace Rummy
{
public class MainDashBoard : MonoBehaviour
{
    public static MainDashBoard Inst;
    
    public GameObject TwoPlayer, FourPlayer, SixPlayer;

    private void Awake() {
        Inst = this;
    }
    void Start()
    {
        EnableAllBtn(true);
    }
    public void PlayButton(int Player)
    {
        EnableAllBtn(false);
    }
    public void OnClickHowToPlay()
    {
        GameManager.Inst._gameMode = GameModeType.Tutorial;
        SceneManager.LoadScene("Rummy");
    }

    /// <summary>
    /// Each of the three objects needs a Button component, or GetComponent returns null here.
    /// </summary>
    void EnableAllBtn(bool isEnable)
    {
        TwoPlayer.GetComponent<Button>().interactable = isEnable;
        FourPlayer.GetComponent<Button>().interactable = isEnable;
        SixPlayer.GetComponent<Button>().interactable = isEnable;
    }
}
}
