/*
 * Restores normal time scale, then loads the GamePlay scene asynchronously after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(wait());
        // WaitForSeconds runs on scaled time, so a time scale left at 0 by an earlier scene would
        // stall the wait.
        Time.timeScale = 1; 
    }

    void Update()
    {
        
    }

    IEnumerator wait()
    {
       
        yield return new WaitForSeconds(3);
        SceneManager.LoadSceneAsync("GamePlay");
       
    }
}
