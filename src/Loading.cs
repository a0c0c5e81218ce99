/*
 * Waits one second, shows a banner through the ad SDK, then loads the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Loading : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Wait());
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1f);
        WLSDKManager.Instance.ShowHelperBanner();
        SceneManager.LoadScene("MenuScene");
    }
}
