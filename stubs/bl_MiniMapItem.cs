// Stand-in for the minimap asset's marker component: the marker is this component itself.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>Removes the marker from the minimap.</summary>
    public void DestroyItem(bool immediate)
    {
        Destroy(this);
    }
}
