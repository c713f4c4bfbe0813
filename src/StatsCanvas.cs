using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sums up the saved tests: how many, and the average and best right answers out of 20.
/// </summary>
public class StatsCanvas : MonoBehaviour
{
    public Text statsText;

    public void ShowStats(TestData[] td)
    {
        gameObject.SetActive(true);
        statsText.text = string.Format("Tests: {0}\nAverage: {1:0.0}/20\nBest: {2}/20",
            td.Length, td.Average(t => t.correctCount), td.Max(t => t.correctCount));
    }
}
