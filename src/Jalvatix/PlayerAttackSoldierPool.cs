/*
 * Pools player attack soldiers behind the static Instance: Start builds a fresh list of
 * amountToPool inactive prefab copies, and GetPlayerAttackSoldierFromPool scans it in order for
 * the first copy that is inactive and not held by a captured tower.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalvatix
{
    public class PlayerAttackSoldierPool : MonoBehaviour
    {
        #region Singleton
        public static PlayerAttackSoldierPool Instance;
        #endregion
        #region Private Fields
        [SerializeField] private int amountToPool;
        [SerializeField] private bool canGrow;
        [SerializeField] private GameObject playerAttackSoldier;
        [SerializeField] private List<GameObject> playerAttackSoldiersList;
        #endregion
        #region Private Functions
        void Awake()
        {
            // A duplicate pool destroys only its own component and returns, so the first Instance
            // keeps serving requests.
            if (Instance != null)
            {
                Destroy(this);
                return;
            }
            Instance = this;
        }

        void Start()
        {
            playerAttackSoldiersList = new List<GameObject>();

            for (int i = 0; i < amountToPool; i++)
            {
                GameObject t_playerAttackSoldier = Instantiate(playerAttackSoldier);
                t_playerAttackSoldier.SetActive(false);
                playerAttackSoldiersList.Add(t_playerAttackSoldier);
            }
        }
        #endregion
        #region Public Functions

        public GameObject GetPlayerAttackSoldierFromPool()
        {
            for (int i = 0; i < playerAttackSoldiersList.Count; i++)
            {
                // Every pooled object needs a MoveBoximon component, since its flag is read
                // without a null check.
                MoveBoximon player = playerAttackSoldiersList[i].GetComponent<MoveBoximon>();
                if (!playerAttackSoldiersList[i].activeInHierarchy && !player.inUseByCapturedTower)
                {
                    return playerAttackSoldiersList[i];
                }
            }
            // Grown copies stay in the list for later reuse and keep the prefab's active state;
            // without canGrow an exhausted pool yields null.
            if (canGrow)
            {
                GameObject t_playerAttackSoldier = Instantiate(playerAttackSoldier);
                playerAttackSoldiersList.Add(t_playerAttackSoldier);
                return t_playerAttackSoldier;
            }
            return null;
        }
        #endregion
    }
}
