/*
 * Fills a waiting lobby by spawning one player card per call, placing each at the next preset
 * position and numbering players in join order.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaitForPlayer : MonoBehaviour
{
    #region Variable

    public static WaitForPlayer Instance;

    [Header("Player List")]
    public List<JoinPlayer> joinPlayers;

    [Header("Player Position")]
    public List<Vector3> pos;

    [Header("Player Details")]
    public GameObject playerPrefab;
    public Transform playerParent;
    public int playerCount;
    #endregion Variable

    private void Awake()
    {
        MakeInstance();
    }

    private void MakeInstance()
    {
        if (Instance == null) Instance = this;
        else Destroy(gameObject);
        joinPlayers = new List<JoinPlayer>();
    }

    public void GeneratePlayer(string name)
    {
        GameObject player = Instantiate(playerPrefab, playerParent);
        // playerCount is read before it is incremented, so the first call uses pos[0] and shows
        // number 1, the second uses pos[1] and shows 2; pos needs one entry per player.
        player.transform.localPosition = pos[playerCount];
        player.transform.localScale = Vector3.one;
        player.GetComponent<JoinPlayer>().UpdateUserData(++playerCount, name, "1000");
        joinPlayers.Add(player.GetComponent<JoinPlayer>());
    }
}
