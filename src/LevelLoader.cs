/*
 * Creates one copy of the Environment prefab at this object's position and rotation when the
 * object wakes.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour
{
    public GameObject Environment;

    private void Awake()
    {
        Instantiate(Environment, transform.position, transform.rotation);
    }

    void Update()
    {
        
    }
}
