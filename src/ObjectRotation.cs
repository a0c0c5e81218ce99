/*
 * Spins the object around any mix of its local axes at a speed given in degrees per second while
 * canMove is set.
 */
using UnityEngine;

public class ObjectRotation : MonoBehaviour
{
    public float speed;

    public bool x;
    public bool y;
    public bool z;
    public bool canMove = true;
   
    void Start()
    {

    }

    void Update()
    {

        if (canMove)
        {
            // Scaling by deltaTime keeps the turn rate steady at any frame rate, so a speed of 90
            // gives a quarter turn per second.
            if (x)
                transform.Rotate(speed * Time.deltaTime, 0, 0);
            if (y)
                transform.Rotate(0, speed * Time.deltaTime, 0);
            if (z)
                transform.Rotate(0, 0, speed * Time.deltaTime);
          }

      
    }
}
