/*
 * Asset holding a tower's maximum health and the soldiers' attack and reinforcement strengths.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SoldierVariablesObject", menuName = "ScriptableObjects/SoldierVariables", order = 3)]
public class SoldierVariables : ScriptableObject
{
    public int towerMaxHealth;
    public int attackPower;
    public int reinforcementPower;
}
