using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Question panel for one-dart finishes, with one QObj per dart. A dart is right when some finish
/// for the key begins with the darts answered right so far followed by it.
/// </summary>
public class _1DartMode : MonoBehaviour
{
    public Text ansText;
    public QObj[] qObj;
    /// <summary>
    /// The board that LevelSlip slides side to side.
    /// </summary>
    public Transform board;
    public float slipRange = 1f;
    public float slipSpeed = 1.5f;

    /// <summary>
    /// Darts of this question answered right so far; GameManager and LevelMode move it on.
    /// </summary>
    [HideInInspector]
    public int CurrTurn;

    List<Dart> rightDarts = new List<Dart>();
    bool slipping;
    float slipTime;
    Vector3 boardHome;

    protected virtual IEnumerable<_1Dart> Finishes(int key)
    {
        _1Dart f;
        if (DartsComputer.Instance._1DartDict.TryGetValue(key, out f))
            yield return f;
    }

    static Dart DartAt(_1Dart f, int i)
    {
        switch (i)
        {
            case 0: return f.dart1;
            case 1: return ((_2Darts)f).dart2;
            default: return ((_3Darts)f).dart3;
        }
    }

    /// <summary>
    /// Shows the dart on its QObj, whose animation event hands the result to
    /// GameManager.TurnComplete.
    /// </summary>
    public void CheckAnswer(int key, Dart dart)
    {
        int n = rightDarts.Count;
        bool right = false;
        foreach (_1Dart f in Finishes(key))
        {
            right = DartAt(f, n).Equals(dart);
            for (int i = 0; i < n && right; i++)
                right = DartAt(f, i).Equals(rightDarts[i]);
            if (right)
                break;
        }
        if (right)
            rightDarts.Add(dart);

        qObj[n].txt.text = DartsComputer.GetTypeCode(dart);
        qObj[n]._anim.SetTrigger(right ? "correct" : "wrong");
    }

    /// <summary>
    /// True once the darts answered right make a whole finish.
    /// </summary>
    public bool CheckResult()
    {
        return rightDarts.Count == qObj.Length;
    }

    /// <summary>
    /// The same question again from its first dart.
    /// </summary>
    public void ResetQValue()
    {
        CurrTurn = 0;
        rightDarts.Clear();
        foreach (QObj q in qObj)
            q.txt.text = string.Empty;
    }

    /// <summary>
    /// A new question: the board goes back in place and stops.
    /// </summary>
    public void Reset()
    {
        ResetQValue();
        StopSlip();
    }

    public void LevelSlip()
    {
        if (slipping)
            return;
        boardHome = board.localPosition;
        slipTime = 0;
        slipping = true;
    }

    void StopSlip()
    {
        if (!slipping)
            return;
        board.localPosition = boardHome;
        slipping = false;
    }

    void Update()
    {
        if (!slipping)
            return;
        slipTime += Time.deltaTime;
        board.localPosition = boardHome + Vector3.right * (Mathf.Sin(slipTime * slipSpeed) * slipRange);
    }

    void OnDisable()
    {
        StopSlip();
    }
}
