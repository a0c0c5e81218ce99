/*
 * Drives the level-select screen. Every frame it unlocks the level buttons the player has reached.
 * A pressed level is stored, a loading panel is shown, and the gameplay scene loads two seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelIndex : MonoBehaviour
{

    public GameObject[] levels;
    public GameObject loading;
    void Start()
    { 

    }

    void Update()
    {
        
        // Runs every frame, so unlocks appear as soon as progress changes. For example, a current
        // level of 3 enables the buttons at indices 0, 1 and 2 and shows each one's first child.
        for (int i = 0; i < GameData.GetCurrentLevel(); i++)
        {
 
             levels[i].GetComponent<Button>().interactable = true;
             levels[i].transform.GetChild(0).gameObject.SetActive(true);

         }
        
    }

    public void LevelSelect(int value)
    {
        Constant.selectedLevel = value;
        loading.SetActive(true);
        // Invoke finds the method by its string name, so renaming LoadGameplay breaks this call
        // without a compile error.
        Invoke("LoadGameplay", 2);
        
    }
    void LoadGameplay()
    {
        SceneManager.LoadScene("Gameplay");
    }
}
