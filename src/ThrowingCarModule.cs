/*
 * Turns a thrown car into a weapon. Once thisCarIsThrown is set, Update arms the enemy-killer
 * collider a single time and starts a delayed fire and explosion. Any enemy the car's trigger
 * touches while thrown takes 100 damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThrowingCarModule : MonoBehaviour
{
    public GameObject Fire, enemyKiller;
    CarLift carLift;
    public bool thisCarIsThrown;
    public AudioSource explosion;
    bool PlayOnce;
    void Start()
    {
        carLift = FindObjectOfType<CarLift>();
    }

    void Update()
    {

        // PlayOnce makes sure the collider and the delayed explosion start only on the first frame
        // after the throw.
        if(thisCarIsThrown && PlayOnce==false)
        {
            StartCoroutine(wait());
            enemyKiller.GetComponent<BoxCollider>().enabled = true;
            PlayOnce = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Contact before the throw does nothing, so a car that is only lifted harms no one.
        if (other.CompareTag("Enemy") && thisCarIsThrown)
        {
            other.gameObject.GetComponent<HealthController>().isHit = true;
            other.gameObject.GetComponent<HealthController>().HealthDeduct(100);
        }

    }

    /// <summary>
    /// The 1.5 second delay lets the car travel before the fire and sound begin.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1.5f);
        Fire.SetActive(true);
        explosion.Play();
    }
}
