/*
 * Pools enemy soldier objects: Start preloads amountToPool inactive copies of the prefab into a
 * new list, and GetEnemySoldierFromPool returns the first one that is both inactive and not marked
 * inUseByCapturedTower, otherwise a fresh copy when canGrow allows, otherwise null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalvatix
{
    public class EnemySoldierPool : MonoBehaviour
    {
        #region PublicFields
        public static EnemySoldierPool enemySoldierPoolInstance;
        #endregion

        #region Private Fields

        [SerializeField] private GameObject EnemySoldierPrefab;
        [SerializeField] private List<GameObject> EnemySoldiersPool;
        [SerializeField] private int amountToPool;
        [SerializeField] private bool canGrow;
        #endregion
        #region Private Functions
        void Awake()
        {
            // Each Awake overwrites the static reference, so with several pools in a scene the
            // last one to wake is the one others reach.
            enemySoldierPoolInstance = this;
        }

        void Start()
        {
            // Any entries assigned in the inspector are discarded here, leaving only the preloaded
            // copies.
            EnemySoldiersPool = new List<GameObject>();
            for (int i = 0; i < amountToPool; i++)
            {
                GameObject t_enemySoldier = Instantiate(EnemySoldierPrefab);
                t_enemySoldier.SetActive(false);
                EnemySoldiersPool.Add(t_enemySoldier);
            }
        }
        #endregion
        #region Public Functions
        public GameObject GetEnemySoldierFromPool()
        {
            foreach (var soldier in EnemySoldiersPool)
            {
                MoveBoximon script = soldier.GetComponent<MoveBoximon>();
                if (!soldier.activeInHierarchy && !script.inUseByCapturedTower)
                {
                    return soldier;
                }
            }
            if (canGrow)
            {
                GameObject t_enemySoldier = Instantiate(EnemySoldierPrefab);
                EnemySoldiersPool.Add(t_enemySoldier);
                return t_enemySoldier;

            }
            return null;
        }
        #endregion
    }
}
