using UnityEngine;

/// <summary>
/// One section of the board. Its object's name is the section's code as
/// DartsComputer.GetTypeCode prints it: "Bull", "SBull", "D20", "T20" or "20".
/// </summary>
public class DartChunk : MonoBehaviour
{
    public DartType dType;
    public int dNum;

    /// <summary>
    /// Where the section is now, so it follows the board when it turns or slides.
    /// </summary>
    public Vector3 hitPos
    {
        get { return transform.position; }
    }

    void Awake()
    {
        string code = name;
        if (code == "Bull")
        {
            dType = DartType.Bull;
            dNum = 50;
        }
        else if (code == "SBull")
        {
            dType = DartType.SBull;
            dNum = 25;
        }
        else if (code[0] == 'D')
        {
            dType = DartType.Double;
            dNum = 2 * int.Parse(code.Substring(1));
        }
        else if (code[0] == 'T')
        {
            dType = DartType.Triple;
            dNum = 3 * int.Parse(code.Substring(1));
        }
        else
        {
            dType = DartType.Single;
            dNum = int.Parse(code);
        }
    }
}
