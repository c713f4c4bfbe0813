/*
 * Serializable record of one test: when it was taken, the time used, the count of correct answers
 * and per-question details.
 */
using UnityEngine;


[System.Serializable]
public class TestData
{
    public string dateTime;
    public string timeTaken;

    public int correctCount;
    public TestDetail[] detail;

    public TestData()
    {

    }

    public TestData(string dataTime, string timeUsed, TestDetail[] td, int corrCount)
    {
        dateTime = dataTime;
        timeTaken = timeUsed;
        detail = td;
        correctCount = corrCount;
    }
}
