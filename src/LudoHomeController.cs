/*
 * Sets up and runs one seat's home on the Ludo board. GeneratePlayer spawns that seat's four
 * tokens on the home slots for the current game type, then styles, numbers and names each one. It
 * registers every token with its start box, with All_player and with GameManager's shared token
 * list. LudoMatchController finds this home by the player field, flags which tokens may move, sets
 * movemnt_type and then calls MOVE_Player, which moves the first flagged token. The other methods
 * toggle the profile, the adventure art for the game type and the blink animator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LudoHomeController : MonoBehaviour
{
    public static LudoHomeController Instance;
    public List<Transform> way_Point;
    /// <summary>
    /// Holds the classic-game start slots until GeneratePlayer replaces them with the slots it
    /// actually used, so later reads of this list match where the tokens were placed.
    /// </summary>
    public List<Transform> home_point;
    [Header("Point Game Ref")]
    public List<Transform> home_point_PG;
    public GameObject pointGameHomeAdventure, classicGameHomeAdventure;
    public COLOR color;
    public GameObject PlayerProfile;
    public int name;
    /// <summary>
    /// Seat number that LudoMatchController compares with ActivePlayer and with seat indices from
    /// the server to find this home.
    /// </summary>
    public int player;
    public bool status;
    public List<LudoPlayer> All_player;
    public MovementType movemnt_type;

    public Transform HomeAdventure;
    public GameObject UserLeftIcon;

    public void GeneratePlayer(GameObject obj)
    {
        All_player.Clear();
        // Copies are made so that swapping in home_point_PG and reassigning home_point never
        // shares a list instance with the inspector-assigned lists.
        List<Transform> list = new List<Transform>(home_point);
        if (CallbackTarget.Instance.signUpData.game_type_name == "pointGame")
        {
            list = new List<Transform>(home_point_PG);
        }
        home_point = new List<Transform>(list);

        // Exactly four tokens are created, so the chosen slot list needs at least four entries;
        // slot i receives token number i + 1.
        for (int i = 0; i < 4; ++i)
        {
            GameObject gameObject = Instantiate(obj, transform.position, Quaternion.identity);
            gameObject.transform.parent = LudoBoardController.Inst.transform;
            gameObject.transform.position = list[i].position;
            // Each token takes its canvas sorting order from its slot, so it draws at the layer
            // that slot specifies.
            gameObject.transform.GetComponent<Canvas>().sortingOrder = list[i].GetComponent<LudoBoxProperty>().CanvasOrder;
            // Point-game boards use half-size tokens.
            gameObject.transform.localScale = CallbackTarget.Instance.signUpData.game_type_name == "pointGame" ? new Vector3(0.5f, 0.5f, 0.5f) : Vector3.one;
            gameObject.GetComponent<LudoPlayer>().playerno = i + 1;
            // Step 0 marks a token still at home, which ActivePlayerMovement only frees on a six.
            gameObject.GetComponent<LudoPlayer>().MovementStep = 0;
            gameObject.GetComponent<LudoPlayer>().playerHome = this;
            gameObject.GetComponent<LudoPlayer>().Ring.gameObject.SetActive(false);

            //SET PLAYER IMAGE
            if (color == COLOR.red)
            {
                // Colour picks the sprite slot and the name prefix: red 0 and R, green 1 and G,
                // yellow 2 and Y, blue 3 and B, so the third green token is named G3.
                gameObject.GetComponent<LudoPlayer>().Player_image.sprite = LudoGS.Inst.Token_image[0];
                gameObject.name = "R" + gameObject.GetComponent<LudoPlayer>().playerno.ToString();
            }
            if (color == COLOR.green)
            {
                gameObject.GetComponent<LudoPlayer>().Player_image.sprite = LudoGS.Inst.Token_image[1];
                gameObject.name = "G" + gameObject.GetComponent<LudoPlayer>().playerno.ToString();
            }
            if (color == COLOR.yellow)
            {
                gameObject.GetComponent<LudoPlayer>().Player_image.sprite = LudoGS.Inst.Token_image[2];
                gameObject.name = "Y" + gameObject.GetComponent<LudoPlayer>().playerno.ToString();
            }
            if (color == COLOR.blue)
            {
                gameObject.GetComponent<LudoPlayer>().Player_image.sprite = LudoGS.Inst.Token_image[3];
                gameObject.name = "B" + gameObject.GetComponent<LudoPlayer>().playerno.ToString();
            }
            // The token is recorded on its start box, in this home, and in the board-wide list
            // that RemovePlayerWhenDisconnect later prunes.
            list[i].GetComponent<LudoBoxProperty>().PlayerAdd.Add(gameObject.GetComponent<LudoPlayer>());
            All_player.Add(gameObject.GetComponent<LudoPlayer>());
            GameManager.Inst.ALLKUKARIS.Add(gameObject.GetComponent<LudoPlayer>());
        }
    }

    public void SetPlayerData(PlayerInfo player)
    {
        Debug.Log("name" + player.name);
        status = player.status;
    }

    public void DisableplayerProfile()
    {
        // The profile is hidden by zero scale while its GameObject stays active.
        PlayerProfile.transform.localScale = Vector3.zero;
        status = false;
    }

    public void MOVE_Player()
    {
        // Acts as if the user tapped the chosen token, passing "on" to its click handler.
        LudoPlayer m_player = GetAutomaticMovementPlayer();
        m_player.ClickOnPlayer("on");
    }

    public void SetGameModeAccordingToUserSelected()
    {
        if (CallbackTarget.Instance.signUpData.game_type_name == "pointGame")
        {
            pointGameHomeAdventure.SetActive(true);
            classicGameHomeAdventure.SetActive(false);
        }
        else
        {
            pointGameHomeAdventure.SetActive(false);
            classicGameHomeAdventure.SetActive(true);
        }
    }

    /// <summary>
    /// Scans in token order and stops at the first movable one, so when several tokens qualify the
    /// lowest-numbered one is picked.
    /// </summary>
    LudoPlayer GetAutomaticMovementPlayer()
    {
        LudoPlayer result = new LudoPlayer();
        for (int i = 0; i < All_player.Count; i++)
        {
            if (All_player[i].movement_able)
            {
                result = All_player[i];
                break;
            }
        }

        return result;
    }

    internal void BlinkHomeAnimation()
    {
        // The home blinks while its Animator is enabled, and BlinkHomeAnimationClose stops it.
        GetComponent<Animator>().enabled = true;
    }

    internal void BlinkHomeAnimationClose()
    {
        GetComponent<Animator>().enabled = false;
    }


}
