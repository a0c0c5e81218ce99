/*
 * Holds an enemy's health and reward as inspector-editable component fields.
 */
using UnityEngine;

public class EnemyData : MonoBehaviour
{
    public float health;
    public int reward;
}
