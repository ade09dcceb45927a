/*
 * Keeps a reusable set of enemy attack soldier objects behind the static Instance. Start appends
 * amountToPool inactive copies of the prefab to the list, and GetEnemyAttackSoldierFromPool hands
 * out the first copy that is inactive and not flagged inUseByCapturedTower, creating a new one
 * only when canGrow is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalvatix
{
    public class EnemyAttackSoldierPool : MonoBehaviour
    {
        #region Singleton
        public static EnemyAttackSoldierPool Instance;
        #endregion
        #region Private Fields
        [SerializeField] private int amountToPool;
        [SerializeField] private bool canGrow;
        [SerializeField] private GameObject enemyAttackSoldierPrefab;
        [SerializeField] private List<GameObject> enemyAttackSoldierPool;
        #endregion
        #region Private Functions
        void Awake()
        {
            // A second pool destroys only this component, so the first Instance keeps serving
            // requests.
            if (Instance != null)
            {
                Destroy(this);
                return;
            }
            Instance = this;
        }

        void Start()
        {
            // The list is not created here, so the copies are added after any entries already
            // assigned in the inspector.
            for (int i = 0; i < amountToPool; i++)
            {
                GameObject t_enemyAttackSoldier = Instantiate(enemyAttackSoldierPrefab);
                t_enemyAttackSoldier.SetActive(false);
                enemyAttackSoldierPool.Add(t_enemyAttackSoldier);
            }
        }
        #endregion

        #region Public Functions
        public GameObject GetEnemyAttackSoldierFromPool()
        {
            for (int i = 0; i < enemyAttackSoldierPool.Count; i++)
            {
                MoveBoximon enemy = enemyAttackSoldierPool[i].GetComponent<MoveBoximon>();
                if (!enemyAttackSoldierPool[i].activeInHierarchy && !enemy.inUseByCapturedTower)
                {
                    return enemyAttackSoldierPool[i];
                }
            }
            // A grown copy joins the list without being deactivated; with canGrow off, an
            // exhausted pool returns null and callers must handle that.
            if (canGrow)
            {
                GameObject t_enemyAttackSoldier = Instantiate(enemyAttackSoldierPrefab);
                enemyAttackSoldierPool.Add(t_enemyAttackSoldier);
                return t_enemyAttackSoldier;
            }
            return null;
        }
        #endregion
    }
}
