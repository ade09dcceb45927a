/*
 * Collects every active object tagged Tower, EnemyTower or Unclaimed into one new list on each
 * call, in that tag order. The first instance becomes Instance, and later copies destroy their
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

public class TowerListInScene : MonoBehaviour
{
    public static TowerListInScene Instance;

    private void Awake()
    {
        if(Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
    }

    /// <summary>
    /// Builds a fresh list on each call, so callers can change it without affecting the scene; with
    /// no tagged objects, the list comes back empty.
    /// </summary>
    public List<GameObject> GetAListOfTowersInScene()
    {
        List<GameObject> towerListToReturn = new List<GameObject>();

        GameObject[] towerList = GameObject.FindGameObjectsWithTag("Tower");
        AddToList(towerListToReturn, towerList);

        GameObject[] enemyTowerList = GameObject.FindGameObjectsWithTag("EnemyTower");
        AddToList(towerListToReturn, enemyTowerList);

        GameObject[] unclaimedTowerList = GameObject.FindGameObjectsWithTag("Unclaimed");
        AddToList(towerListToReturn, unclaimedTowerList);

        return towerListToReturn;
    }

    private void AddToList(List<GameObject> listToAdd, GameObject[] arrayToAdd)
    {
        for(int i = 0; i < arrayToAdd.Length; i++)
        {
            listToAdd.Add(arrayToAdd[i]);
        }
    }
}
