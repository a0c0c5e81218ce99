using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Types each instruction string, then shows the game screen and enables enemy AI and
/// NavMeshAgents.
/// </summary>
public class instructions : MonoBehaviour
{
    public string[] mainString;
    public Text text;
    public GameObject gamescreen;
    public GameObject controlFreakUI;
    public GameObject parentscreen;
    EnemyAI[] enemies;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(displayInstructions());
        enemies = FindObjectsOfType<EnemyAI>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator displayInstructions()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < mainString.Length; i++)
        {



            StartCoroutine(traverse(mainString[i]));
            // Each string gets 7 s, or its typing time at 0.05 s per character when that is longer,
            // so the next string starts only after this one is typed.
            yield return new WaitForSeconds(Mathf.Max(7, mainString[i].Length * 0.05f));
        }
        parentscreen.SetActive(false);
        gamescreen.SetActive(true);
        controlFreakUI.SetActive(true);
        foreach (EnemyAI ai in enemies)
        {
            ai.enabled = true;
            ai.GetComponent<NavMeshAgent>().enabled = true;
        }

    }
    public IEnumerator traverse(string str)
    {
        string temp = "";
        for (int i = 0; i < str.Length; i++)
        {


            temp += str[i];
            text.text = temp;
            yield return new WaitForSeconds(0.05f);
        }
    }

}
