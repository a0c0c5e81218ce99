/*
 * Enables the mission buttons the player has reached, rechecking each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSelection : MonoBehaviour
{
    public GameObject[] levelsContent;
   
    void Awake()
    {
    }
    void Start()
    {
        
       

    }

    void Update()
    {
        // A current mission of 2 enables the buttons at indices 0 and 1.
        for (int i = 0; i < GameData.GetCurrentMission(); i++)
        {

            
            levelsContent[i].transform.GetComponent<Button>().interactable = true;

            }
        
    }
}
