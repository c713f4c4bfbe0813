/// <summary>
/// One question of a test: its score, its dart count and whether it was answered right.
/// </summary>
[System.Serializable]
public struct TestDetail
{
    public int key;
    public DartCategory _cat;
    public bool isCorrect;

    public TestDetail(int key, DartCategory cat, bool isCorrect)
    {
        this.key = key;
        _cat = cat;
        this.isCorrect = isCorrect;
    }
}
