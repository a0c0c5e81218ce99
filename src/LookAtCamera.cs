/*
 * Keeps this camera aimed at the player and slowly narrows its field of view, which zooms it in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public GameObject Player;

    void Start()
    {
        
    }

    void Update()
    {
        transform.LookAt(Player.transform.position);


        // A new zoom coroutine starts each frame. From about three seconds on, each frame lowers
        // the field of view by one degree until it is no longer above 2.
        StartCoroutine(zoom());
    }

    IEnumerator zoom()
    {
        yield return new WaitForSeconds(3);
        if (GetComponent<Camera>().fieldOfView > 2)
        {
            GetComponent<Camera>().fieldOfView = GetComponent<Camera>().fieldOfView - 1;
        }
       
    }
}
