using System.Collections.Generic;

/// <summary>
/// Question panel for two-dart finishes.
/// </summary>
public class _2DartMode : _1DartMode
{
    protected override IEnumerable<_1Dart> Finishes(int key)
    {
        List<_2Darts> list;
        return DartsComputer.Instance._2DartsDict.TryGetValue(key, out list) ? list : new List<_2Darts>();
    }

    /// <summary>
    /// The practice game slides the board for each two-dart question.
    /// </summary>
    public void AddSlip()
    {
        LevelSlip();
    }
}
