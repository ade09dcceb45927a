/*
 * Pools player soldiers behind the static playerSoldierPoolInstance, which each Awake overwrites.
 * Start creates amountToPool inactive prefab copies in a new list, and GetPLayerSoldierFromPool
 * returns the earliest entry that is inactive and not flagged for a captured tower, so early
 * entries are reused first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalvatix
{
    public class PlayerSoldierPool : MonoBehaviour
    {
        #region PublicFields
        public static PlayerSoldierPool playerSoldierPoolInstance;
        #endregion

        #region Private Fields

        [SerializeField] private GameObject playerSoldier;
        [SerializeField] private List<GameObject> playerSoldiersPool;
        [SerializeField] private int amountToPool;
        [SerializeField] private bool canGrow;
        #endregion
        #region Private Functions

        void Awake()
        {
            playerSoldierPoolInstance = this;
        }

        void Start()
        {
            // Inspector-assigned entries are replaced by this new list before preloading.
            playerSoldiersPool = new List<GameObject>();
            for (int i = 0; i < amountToPool; i++)
            {
                GameObject t_playerSoldier = Instantiate(playerSoldier);
                t_playerSoldier.SetActive(false);
                playerSoldiersPool.Add(t_playerSoldier);
            }
        }
        #endregion
        #region Public Functions

        public GameObject GetPLayerSoldierFromPool()
        {
            for (int i = 0; i < playerSoldiersPool.Count; i++)
            {
                MoveBoximon script = playerSoldiersPool[i].GetComponent<MoveBoximon>();
                if (!playerSoldiersPool[i].activeInHierarchy && !script.inUseByCapturedTower)
                {
                    return playerSoldiersPool[i];
                }
            }
            // Example: with amountToPool 3 and all three active, canGrow true adds a fourth copy
            // and returns it, while canGrow false returns null.
            if (canGrow)
            {
                GameObject t_playerSoldier = Instantiate(playerSoldier);
                playerSoldiersPool.Add(t_playerSoldier);
                return t_playerSoldier;
            }
            return null;
        }
        #endregion
    }
}
