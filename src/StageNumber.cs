/*
 * Shows a stage number as two digit images picked from a sprite list indexed by digit. Awake
 * stores the latest instance statically and can preview TestNumber.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageNumber : MonoBehaviour
{
    public static StageNumber Instance;
    public List<Sprite> numbers;
    public Image numberOne, numberTwo;

    public bool IsTest;
    public int TestNumber = 69;
    private void Awake()
    {
        Instance = this;
        if (IsTest)
        {
            SetNumber(TestNumber);
        }
    }

    public void SetNumber(int number)
    {
        // Numbers below 10 get a leading zero sprite, so 7 shows 0 and 7, while 69 shows 6 and 9.
        if (number < 10)
        {
            numberOne.sprite = numbers[0];
            numberTwo.sprite = numbers[number];
        }
        else
        {
            numberOne.sprite = numbers[number / 10];
            numberTwo.sprite = numbers[number % 10];
        }
    }
}
