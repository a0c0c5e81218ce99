using Data;
using UnityEngine;

/// <summary>
/// On each player character. The attack clips' animation events call Hit at the moment of the
/// blow, which runs gamemanager.Attack through DataM.
/// </summary>
public class PlayerAttack : MonoBehaviour
{
    public void Hit()
    {
        DataM.IsAttacked = true;
    }
}
