/*
 * Each frame draws a 10-unit red debug line along the object's forward axis. It logs a message
 * when a physics raycast along that line hits a collider.
 */
using UnityEngine;

public class RaycastTest : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        // A duration of 0 draws the line for a single frame, so it is redrawn each Update.
        Vector3 forward = transform.TransformDirection(Vector3.forward); Debug.DrawLine(transform.position, transform.position + forward * 10, Color.red, 0);
        if (Physics.Raycast(transform.position, forward, 10))
        {
            print("There is something in front of the object!");
        }
    }
}
