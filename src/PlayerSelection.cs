/*
 * Shows one of three characters at a time. The left and right buttons step characterNo between 1
 * and 3, which maps to array index characterNo minus 1. Update redraws the models and the arrow
 * buttons from that number each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerSelection : MonoBehaviour
{
    public GameObject[] Characters;
    int characterNo = 1;
    
    public GameObject  leftBtn, rightBtn;
    void Start()
    {
        // Every entry starts at the first character, with the other two hidden.
        characterNo = 1;
        Characters[0].SetActive(true);
        Characters[1].SetActive(false);
        Characters[2].SetActive(false);
    }

    void Update()
    {
        if (characterNo == 1)
        {
            // At the first character the left arrow is hidden, since there is nothing further
            // left.
            leftBtn.SetActive(false);
            Characters[0].SetActive(true);
            Characters[1].SetActive(false);
            Characters[2].SetActive(false);
        }

        if (characterNo == 2)
        {   leftBtn.SetActive(true);
            rightBtn.SetActive(true);
            Characters[0].SetActive(false);
            Characters[1].SetActive(true);
            Characters[2].SetActive(false);
        }

        if(characterNo == 3)
        {  rightBtn.SetActive(false);
            Characters[0].SetActive(false);
            Characters[1].SetActive(false);
            Characters[2].SetActive(true);
        }
    }

    public void leftBtnPressed()
    {
        // The bounds checks keep characterNo within 1 to 3, so Characters is never indexed out of
        // range.
        if(characterNo>1)
            characterNo--;
       

    }
    public void rightBtnPressed()
    {
        if (characterNo < 3)
        characterNo++;
       

    }
}
