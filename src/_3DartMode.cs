using System.Collections.Generic;

/// <summary>
/// Question panel for three-dart finishes.
/// </summary>
public class _3DartMode : _2DartMode
{
    protected override IEnumerable<_1Dart> Finishes(int key)
    {
        List<_3Darts> list;
        return DartsComputer.Instance._3DartsDict.TryGetValue(key, out list) ? list : new List<_3Darts>();
    }
}
