/*
 * A trigger volume that deals 40 damage through HealthDeduct to colliders tagged "Enemy", which
 * the isHit gate can still block. For colliders tagged "Car", it spawns that car's
 * DestructionPrefab, plays the explosion and destroys the car.
 */
using UnityEngine;

public class KillEverything : MonoBehaviour
{
	//Code for Killing Enemies and Cars
	public AudioSource CarExplosion;
	
	public void Start()
    {
		Debug.Log (gameObject.name);
	}
	void OnTriggerEnter(Collider other)
    {
		if(other.CompareTag("Enemy"))
        {
            other.GetComponent<HealthController>().HealthDeduct(40);
        }
        if(other.CompareTag("Car"))
        {
            Instantiate(other.GetComponent<NavMeshMovementTraffic>().DestructionPrefab, other.transform.position, other.transform.rotation);
            CarExplosion.Play();
            Destroy (other.gameObject);
        }
	}
}
