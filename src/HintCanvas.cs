using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists every finish for a score, one a line.
/// </summary>
public class HintCanvas : MonoBehaviour
{
    public Text hintText;

    public void SetValues(int key, DartCategory cat)
    {
        gameObject.SetActive(true);
        DartsComputer dc = DartsComputer.Instance;
        string s = string.Empty;
        for (int i = 0; i < dc.GetInnerCount(cat, key); i++)
            s += dc.GetTexRepresentation(key, dc.GetValueAtKey(cat, key, i)) + "\n";
        hintText.text = s;
    }
}
