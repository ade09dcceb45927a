/*
 * Asset holding a minimum and a maximum float for soldier spawning.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SpawnSoldierData", menuName = "ScriptableObjects/SpawnSoldierData", order = 4)]
public class SpawnSoldierVariables : ScriptableObject
{
    public float minNum;
    public float maxNum;
}
