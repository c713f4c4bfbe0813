/*
 * Builds three checkout tables in Awake, each keyed by a remaining score: ordered three-dart
 * finishes for totals 170 down to 4, two-dart finishes for 110 down to 3, and single darts for 50
 * down to 2. Every finish ends on a double or the 50 bull, while earlier darts may be a single
 * 1–20, double, triple, 25 or 50. The Get accessors read the three- and two-dart tables by
 * category, key and position, and GetTypeCode turns a dart into a short label. The Define methods
 * print random LevelInfo constructor lines built from the _1Q, _2Q and _3Q target draws.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DartsComputer : MonoBehaviour
{
    /// <summary>
    /// Maps each total to every ordered three-dart finish; a total with no finish never becomes a
    /// key.
    /// </summary>
    public Dictionary<int, List<_3Darts>> _3DartsDict;
    public Dictionary<int, List<_2Darts>> _2DartsDict;
    /// <summary>
    /// Keys are the even values 2–40 plus 50, each equal to its dart's points.
    /// </summary>
    public Dictionary<int, _1Dart> _1DartDict;

    /// <summary>
    /// Incremented by each of the three Add methods, so after Awake it holds the number of stored
    /// combinations.
    /// </summary>
    int count;

    private static DartsComputer _instance;
    public static DartsComputer Instance
    {
        get
        {
            // Searches the scene on first access and stays null if no DartsComputer exists.
            if (_instance == null) _instance = FindObjectOfType<DartsComputer>();
            return _instance;
        }
    }

    /// <summary>
    /// Values _2Q redraws past; _3Q uses excludedNumber3 the same way.
    /// </summary>
    List<int> excludedNumber2 = new List<int>() { 99, 102, 103, 105, 106, 108, 109 };
    List<int> excludedNumber3 = new List<int>() { 159, 162, 163, 165, 166, 168, 169 };

    #region mono behavior stuffs
    void Awake()
    {
        // The accessors below read these tables, so they need Awake to have run first.
        Define();
        Find3DartsCombinationsForNumber();
        Find2DartsCombinationsForNumber();
        Find1DartCombinationsForNumber();
    }
    void Define()
    {
    }
    public void Define2Or3(int x)
    {
        string def = string.Empty;
        // x picks the pool: 2 uses _2Q, any other value uses _3Q; twenty lines are built.
        for (int i = 0; i < 20; i++)
        {
            int n1 = 0;
            int n2 = 0;
            int n3 = 0;

            n1 = (x == 2) ? _2Q() : _3Q();
            // Redraws until distinct, so each line holds three different targets.
            do { n2 = (x == 2) ? _2Q() : _3Q(); } while (n2 == n1);
            do { n3 = (x == 2) ? _2Q() : _3Q(); } while (n3 == n1 || n3 == n2);

            // Doubled braces print as literal braces, e.g. "new LevelInfo(new int[] { 2,2,2 }, new
            // int[] { 57,88,40 }),".
            def += string.Format("new LevelInfo(new int[] {{ {0},{1},{2} }}, new int[] {{ {3},{4},{5} }}),\n", x, x, x, n1, n2, n3);
        }
        print(def);
    }

    public void DefineRandom2N3()
    {
        string def = string.Empty;
        for (int i = 0; i < 30; i++)
        {
            int n1 = 0;
            int n2 = 0;
            int n3 = 0;

            // Random.Range(0, 100) yields 0–99, so 51–99 picks 2, a 49 in 100 chance, and anything
            // else picks 3.
            int q1 = (Random.Range(0, 100) > 50 ? 2 : 3);
            int q2 = (Random.Range(0, 100) > 50 ? 2 : 3);
            int q3 = (Random.Range(0, 100) > 50 ? 2 : 3);

            n1 = (q1 == 2) ? _2Q() : _3Q();
            do { n2 = (q2 == 2) ? _2Q() : _3Q(); } while (n2 == n1);
            do { n3 = (q3 == 2) ? _2Q() : _3Q(); } while (n3 == n1 || n3 == n2);

            def += string.Format("new LevelInfo(new int[] {{ {0},{1},{2} }}, new int[] {{ {3},{4},{5} }}),\n", q1, q2, q3, n1, n2, n3);
        }
        print(def);
    }

    public void DefineRandom1N2()
    {
        string def = string.Empty;
        for (int i = 0; i < 20; i++)
        {
            int n1 = 0;
            int n2 = 0;
            int n3 = 0;

            // Same draw between 2 and 1; a 1 takes its target from _1Q.
            int q1 = (Random.Range(0, 100) > 50 ? 2 : 1);
            int q2 = (Random.Range(0, 100) > 50 ? 2 : 1);
            int q3 = (Random.Range(0, 100) > 50 ? 2 : 1);

            n1 = (q1 == 2) ? _2Q() : _1Q();
            do { n2 = (q2 == 2) ? _2Q() : _1Q(); } while (n2 == n1);
            do { n3 = (q3 == 2) ? _2Q() : _1Q(); } while (n3 == n1 || n3 == n2);

            def += string.Format("new LevelInfo(new int[] {{ {0},{1},{2} }}, new int[] {{ {3},{4},{5} }}),\n", q1, q2, q3, n1, n2, n3);
        }
        print(def);
    }

    public int _1Q()
    {
        // The upper bound is exclusive, so this returns an even number from 2 to 40.
        return 2 * Random.Range(1, 21);
    }

    public int _2Q()
    {
        int i = 3;
        do
        {
            // Draws 3–110 inclusive, repeating while the value is in excludedNumber2.
            i = Random.Range(3, 111);
        } while (excludedNumber2.Contains(i));
        return i;
    }

    public int _3Q()
    {
        int i = 4;
        do
        {
            // Draws 60–170 inclusive, repeating while the value is in excludedNumber3.
            i = Random.Range(60, 171);
        } while (excludedNumber3.Contains(i));
        return i;
    }

    #endregion
    /// <summary>
    /// Any category other than Three reads the two-dart table.
    /// </summary>
    public int GetOuterCount(DartCategory cat)
    {
        return (cat == DartCategory.Three ? _3DartsDict.Count : _2DartsDict.Count);
    }

    /// <summary>
    /// Throws KeyNotFoundException for a total with no stored combinations.
    /// </summary>
    public int GetInnerCount(DartCategory cat, int key)
    {
        return (cat == DartCategory.Three ? _3DartsDict[key].Count : _2DartsDict[key].Count);
    }

    public int GetKey(DartCategory cat, int i)
    {
        // i is a position in key enumeration; keys were inserted from the highest total downward.
        return (cat == DartCategory.Three ? _3DartsDict.Keys.ElementAt(i) : _2DartsDict.Keys.ElementAt(i));
    }

    public string GetDart1StringRepr(int i)
    {
        // Reads by position like GetKey, giving text such as "50=" followed by the entry's
        // ToString.
        int k = _1DartDict.Keys.ElementAt(i);
        return string.Format("{0}={1}", k, _1DartDict[k].ToString());
    }

    public _1Dart GetValueAtKey(DartCategory cat, int key, int index = 0)
    {
        // index defaults to 0, the first combination stored for that key.
        return (cat == DartCategory.Three ? _3DartsDict[key][index] : _2DartsDict[key][index]);
    }

    public string GetTexRepresentation(int key, _1Dart obj)
    {
        return string.Format("{0}={1}", key, obj.ToString());
    }

    #region 3 Darts

    void Find3DartsCombinationsForNumber()
    {
        _3DartsDict = new Dictionary<int, List<_3Darts>>();

        // Every ordered triple of 1–60 summing to the total is tried; the type checks below drop
        // values no dart can score.
        for (int fromAll = 170; fromAll >= 4; fromAll--)
        {
            for (int first = 1; first <= 60; first++)
            {
                for (int second = 1; second <= 60; second++)
                {
                    for (int third = 1; third <= 60; third++)
                    {
                        if (first + second + third == fromAll)
                        {
                            // Arguments are reversed, so the loop's first value becomes the
                            // finishing dart. Example: key 4 with first=2, second=1, third=1
                            // stores 1, 1, D1.
                            Find3DartsStage1Combinations(third, second, first, fromAll);
                        }
                    }
                }
            }
        }
    }

    //Third Dart Determination
    void Find3DartsStage1Combinations(int firstNum, int secondNum, int thirdNum, int key)
    {
        // The finish must be an even 2–40 or 50; no value passes both tests, so at most one
        // finishing dart is built per value.
        if (IsNumberDouble(thirdNum))
        {
            Find3DartsStage2Combinations(firstNum, secondNum, new Dart(DartType.Double, thirdNum), key);
        }
        if (IsNumberBullsEyeDouble(thirdNum))
        {
            Find3DartsStage2Combinations(firstNum, secondNum, new Dart(DartType.Bull, thirdNum), key);
        }
    }

    //Second Dart determination
    void Find3DartsStage2Combinations(int firstNum, int secondNum, Dart thirdDart, int key)
    {
        // One value can fit several types, each giving its own entry: 6 is tried as single 6, D3
        // and T2.
        if (secondNum <= 20)
        {
            Find3DartsStage3Combinations(firstNum, new Dart(DartType.Single, secondNum), thirdDart, key);
        }

        if (IsNumberDouble(secondNum))
        {
            Find3DartsStage3Combinations(firstNum, new Dart(DartType.Double, secondNum), thirdDart, key);
        }

        if (IsNumberTriple(secondNum))
        {
            Find3DartsStage3Combinations(firstNum, new Dart(DartType.Triple, secondNum), thirdDart, key);
        }

        if (IsNumberBullsEye(secondNum))
        {
            Find3DartsStage3Combinations(firstNum, new Dart(DartType.SBull, secondNum), thirdDart, key);
        }

        if (IsNumberBullsEyeDouble(secondNum))
        {
            Find3DartsStage3Combinations(firstNum, new Dart(DartType.Bull, secondNum), thirdDart, key);
        }
    }

    //formation of 3 darts
    void Find3DartsStage3Combinations(int firstNum, Dart secondDart, Dart thirdDart, int key)
    {
        // Same fan-out as the second dart; each matching type stores a separate _3Darts.
        if (firstNum <= 20)
        {
            Dart d = new Dart(DartType.Single, firstNum);
            AddNumberto3DartsDict(new _3Darts(d, secondDart, thirdDart), key);
        }

        if (IsNumberDouble(firstNum))
        {
            AddNumberto3DartsDict(new _3Darts(new Dart(DartType.Double, firstNum), secondDart, thirdDart), key);
        }

        if (IsNumberTriple(firstNum))
        {
            AddNumberto3DartsDict(new _3Darts(new Dart(DartType.Triple, firstNum), secondDart, thirdDart), key);
        }

        if (IsNumberBullsEye(firstNum))
        {
            AddNumberto3DartsDict(new _3Darts(new Dart(DartType.SBull, firstNum), secondDart, thirdDart), key);
        }

        if (IsNumberBullsEyeDouble(firstNum))
        {
            AddNumberto3DartsDict(new _3Darts(new Dart(DartType.Bull, firstNum), secondDart, thirdDart), key);
        }
    }

    public void AddNumberto3DartsDict(_3Darts _3dart, int key)
    {
        // Creates the list on a key's first use.
        if (_3DartsDict.ContainsKey(key))
        {
            _3DartsDict[key].Add(_3dart);
        }
        else
        {
            _3DartsDict.Add(key, new List<_3Darts>());
            _3DartsDict[key].Add(_3dart);
        }

        count++;
    }
    #endregion

    #region 2 Darts
    void Find2DartsCombinationsForNumber()
    {
        _2DartsDict = new Dictionary<int, List<_2Darts>>();

        // Each ordered pair of 1–60 summing to the total is tried, from 110 down to 3.
        for (int fromAll = 110; fromAll >= 3; fromAll--)
        {
            for (int first = 1; first <= 60; first++)
            {
                for (int second = 1; second <= 60; second++)
                {
                    if (first + second == fromAll)
                    {
                        // Reversed as in the three-dart case: the loop's first value is the
                        // finishing dart.
                        Find2DartsStage1Combinations(second, first, fromAll);
                    }
                }
            }
        }
    }

    //second dart determination
    void Find2DartsStage1Combinations(int firstNum, int secondNum, int key)
    {
        // As with three darts, the finish is limited to a double or 50.
        if (IsNumberDouble(secondNum))
        {
            Find2DartsStage2Combinations(firstNum, new Dart(DartType.Double, secondNum), key);
        }
        if (IsNumberBullsEyeDouble(secondNum))
        {
            Find2DartsStage2Combinations(firstNum, new Dart(DartType.Bull, secondNum), key);
        }
    }

    //first dart determination
    void Find2DartsStage2Combinations(int firstNum, Dart _2ndDart, int key)
    {
        // The opener takes every type its value fits; key 60 with a 50 finish and opener 10 stores
        // single 10 and D5.
        if (firstNum <= 20)
        {
            AddNumberto2DartsDict(new _2Darts(new Dart(DartType.Single, firstNum), _2ndDart), key);
        }

        if (IsNumberDouble(firstNum))
        {
            AddNumberto2DartsDict(new _2Darts(new Dart(DartType.Double, firstNum), _2ndDart), key);
        }

        if (IsNumberTriple(firstNum))
        {
            AddNumberto2DartsDict(new _2Darts(new Dart(DartType.Triple, firstNum), _2ndDart), key);
        }

        if (IsNumberBullsEye(firstNum))
        {
            AddNumberto2DartsDict(new _2Darts(new Dart(DartType.SBull, firstNum), _2ndDart), key);
        }

        if (IsNumberBullsEyeDouble(firstNum))
        {
            AddNumberto2DartsDict(new _2Darts(new Dart(DartType.Bull, firstNum), _2ndDart), key);
        }
    }

    public void AddNumberto2DartsDict(_2Darts _2dart, int key)
    {
        if (_2DartsDict.ContainsKey(key))
        {
            _2DartsDict[key].Add(_2dart);
        }
        else
        {
            _2DartsDict.Add(key, new List<_2Darts>());
            _2DartsDict[key].Add(_2dart);
        }

        count++;
    }
    #endregion

    #region 1 Dart

    public void Find1DartCombinationsForNumber()
    {
        _1DartDict = new Dictionary<int, _1Dart>();

        for (int fromAll = 50; fromAll >= 2; fromAll--)
        {
            for (int first = 1; first <= 60; first++)
            {
                // Only first == fromAll matches, so each key is tried with its own value.
                if (first == fromAll)
                {
                    Find1DartStage1Combinations(first, fromAll);
                }
            }
        }
    }

    void Find1DartStage1Combinations(int firstNum, int key)
    {
        if (IsNumberDouble(firstNum))
        {
            AddNumberto1DartsDict(new _1Dart(new Dart(DartType.Double, firstNum)), key);
        }
        if (IsNumberBullsEyeDouble(firstNum))
        {
            AddNumberto1DartsDict(new _1Dart(new Dart(DartType.Bull, firstNum)), key);
        }
    }

    public void AddNumberto1DartsDict(_1Dart _1dart, int key)
    {
        // Dictionary.Add throws on a repeated key; each key arrives once and 50 lies outside the
        // double range, so one entry per key.
        _1DartDict.Add(key, _1dart);
        count++;
    }
    #endregion

    #region check num conditions
    public bool IsNumberDouble(int num)
    {
        // True for even values 2–40, the points of a double on segments 1–20.
        for (int i = 1; i <= 20; i++)
        {
            if ((i * 2) == num)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsNumberTriple(int num)
    {
        // True for multiples of 3 from 3 to 60.
        for (int i = 1; i <= 20; i++)
        {
            if ((i * 3) == num)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsNumberBullsEye(int num)
    {
        return num == 25;
    }

    public bool IsNumberBullsEyeDouble(int num)
    {
        return num == 50;
    }

    #endregion

    public static string GetTypeCode(Dart d)
    {
        // value holds points, so the segment comes from division: 40 gives "D20", 57 gives "T19";
        // an unlisted type leaves the string empty.
        string typecode = string.Empty;
        switch (d.type)
        {
            case DartType.Single: typecode = d.value.ToString(); break;
            case DartType.Double: typecode = string.Format("D{0}", (d.value / 2)); break;
            case DartType.Triple: typecode = string.Format("T{0}", (d.value / 3)); break;
            case DartType.SBull: typecode = "SBull"; break;
            case DartType.Bull: typecode = "Bull"; break;
        }
        return typecode;
    }
}
