/*
 * Offers lifting while an object tagged LiftCar stays in this trigger: it stores that object and
 * shows the manager's lift button, and clears both on exit.
 */
using UnityEngine;

public class CarLift : MonoBehaviour
{
    private gamemanager hud;
    [HideInInspector]
    public GameObject carToBeLifted;
    public Transform carTransform;

    public GameObject liftCarParent;
    // Start is called before the first frame update
    void Start()
    {
        hud = FindObjectOfType<gamemanager>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerStay(Collider other)
    {
        // Runs every physics step, so once the manager reports a lifted car the button is not
        // shown again.
        if (other.CompareTag("LiftCar") && !hud.carIsLifted)
        {               
            carToBeLifted = other.gameObject;
            hud.LiftBtn.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("LiftCar"))
        {
            carToBeLifted = null;
            hud.LiftBtn.SetActive(false);
        }
    }

    public void AfterBent()
    {
    }
}
