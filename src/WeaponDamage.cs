/*
 * Deals trigger damage by the tag of the object hit. Enemies take a fixed amount and the player
 * loses random health. Cars are swapped for their destruction prefab with an explosion sound.
 */
using UnityEngine;

public class WeaponDamage : MonoBehaviour
{
    public string OtherTag;
    public float damage;
    public AudioSource CarExplosion;
    /// <summary>
    /// Fixed damage dealt to each enemy this weapon touches.
    /// </summary>
    int playerAttack = 20;
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Enemy"))
        {
            other.gameObject.GetComponent<HealthController>().HealthDeduct(playerAttack);
        }
        if(other.CompareTag("Player"))
        {
            // The integer overload of Random.Range excludes its upper bound, so the player loses 1
            // to 4 from the static Blood value.
            damage = Random.Range(1, 5);
            HealthController.Blood -= damage;
        }

        if(other.CompareTag("Car"))
        {
            // The wreck spawns at the car's exact pose before the car is destroyed, so the swap
            // looks seamless.
            Instantiate(other.GetComponent<NavMeshMovementTraffic>().DestructionPrefab, other.transform.position, other.transform.rotation);
            CarExplosion.Play();
            Destroy(other.gameObject);
        }
    }
}
