/*
 * Pools player defense soldiers: Start preloads amountToPool inactive copies into a new list, and
 * GetPLayerDefenseSoldierFromPool returns the first inactive copy not marked inUseByCapturedTower,
 * otherwise a new copy when canGrow is set, otherwise null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalvatix
{
    public class PlayerDefenseSoldierPool : MonoBehaviour
    {
        #region PublicFields
        public static PlayerDefenseSoldierPool playerDefenseSoldierPoolInstance;
        #endregion

        #region Private Fields

        [SerializeField] private GameObject playerDefenseSoldier;
        [SerializeField] private List<GameObject> playerSoldiersPool;
        [SerializeField] private int amountToPool;
        [SerializeField] private bool canGrow;
        #endregion
        #region Private Functions

        void Awake()
        {
            // Assigned unconditionally, so the last instance to wake becomes the reachable one.
            playerDefenseSoldierPoolInstance = this;
        }

        void Start()
        {
            playerSoldiersPool = new List<GameObject>();
            for (int i = 0; i < amountToPool; i++)
            {
                GameObject t_playerDefenceSoldier = Instantiate(playerDefenseSoldier);
                t_playerDefenceSoldier.SetActive(false);
                playerSoldiersPool.Add(t_playerDefenceSoldier);
            }
        }
        #endregion
        #region Public Functions

        public GameObject GetPLayerDefenseSoldierFromPool()
        {
            for (int i = 0; i < playerSoldiersPool.Count; i++)
            {
                MoveBoximon script = playerSoldiersPool[i].GetComponent<MoveBoximon>();
                // Both checks are needed: an inactive soldier still flagged inUseByCapturedTower
                // is skipped rather than reused.
                if (!playerSoldiersPool[i].activeInHierarchy && !script.inUseByCapturedTower)
                {
                    return playerSoldiersPool[i];
                }
            }
            if (canGrow)
            {
                // The list only grows, since this class never removes copies, so its size is
                // amountToPool plus every copy added here.
                GameObject t_playerDefenceSoldier = Instantiate(playerDefenseSoldier);
                playerSoldiersPool.Add(t_playerDefenceSoldier);
                return t_playerDefenceSoldier;
            }
            return null;
        }
        #endregion
    }
}
