/*
 * Holds a gangster's health; its Start and Update do nothing.
 */
using UnityEngine;

public class GangstersData : MonoBehaviour
{
    public float health;

    void Start()
    {
        
    }
    void Update()
    {
        
    }
}
