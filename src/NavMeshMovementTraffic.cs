using UnityEngine;

/// <summary>
/// A traffic car. A weapon or a thrown car's killer replaces it with DestructionPrefab, its wreck.
/// </summary>
public class NavMeshMovementTraffic : MonoBehaviour
{
    public GameObject DestructionPrefab;
}
