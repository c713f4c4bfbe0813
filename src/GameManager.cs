/*
 * Runs a darts quiz in one of three modes: random practice, a 20-question test and level mode.
 * Shots raised through DartObject.OnShot reach HitDetected and ComputeValue, which pass the dart
 * to whichever mode object checks it. TurnComplete then decides whether to stay on the question or
 * load the next. currQKey holds the current target value, shared by question loading, answer
 * checking and hints. isInProcess blocks new darts from ComputeValue until TurnComplete clears it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    public GameObject[] infoIcons;

    public Transform dartBoardParent;
    public _3DartMode _3DMode;
    public _2DartMode _2DMode;

    public TestMode testModeObj;
    public LevelMode levelModeObj;

    public BoardCanvas boardCanvas;

    /// <summary>
    /// Chooses the practice board. ComputeValue and TurnComplete read it only when neither TestMode
    /// nor LevelMode is on.
    /// </summary>
    bool random3D;

    #region MODES

    bool _testMode;
    bool _levelMode;

    [HideInInspector]
    public int currQKey; //Which Question is present 

    #endregion

    #region MODE STUFF

    /// <summary>
    /// TestMode is cleared so that ComputeValue and TurnComplete send darts and results to the
    /// level object.
    /// </summary>
    public void LoadLevel(int i) {
        LevelMode = true;
        TestMode = false;

        levelModeObj.StartLevelMode(i);
    }

    #endregion

    #region NAVIGATION STUFF

    public void OnClickBack() {
        if (LevelMode) {
            UIManager.Instance.ShowScreen(UIManager.Screens.LevelMenu);
        }
        else {
            UIManager.Instance.ShowScreen(UIManager.Screens.MainMenu);
        }
    }

    /// <summary>
    /// The flag is cleared here so a turn left unfinished before disabling does not block the first
    /// dart after re-enabling.
    /// </summary>
    void OnEnable() {
        boardCanvas.SetActive(true);
        isInProcess = false;

        DartObject.OnShot += HitDetected;
    }

    /// <summary>
    /// Unsubscribing from the static event stops a disabled manager from still handling shots.
    /// </summary>
    void OnDisable() {
        DartObject.OnShot -= HitDetected;

        boardCanvas.SetActive(false);
    }

    #endregion

    #region SINGLETON

    static GameManager _instance;

    public static GameManager Instance {
        get {
            // This is a lazy scene search. If no GameManager exists, it returns null and searches
            // again on the next access.
            if (_instance == null) _instance = FindObjectOfType<GameManager>();

            return _instance;
        }
    }

    #endregion

    #region RANDOM GAME MODE

    public void StartRandomGame() {
        TestMode = false;
        LevelMode = false;

        // Range(0, 100) yields 0..99. Only 51..99 pass, so 3D is chosen for 49 of the 100 values.
        random3D = UnityEngine.Random.Range(0, 100) > 50;

        _3DMode.gameObject.SetActive(random3D);
        _2DMode.gameObject.SetActive(!random3D);

        if (random3D)
            LoadQ3D();
        else
            LoadQ2D();
    }

    #endregion

    #region TEST MODE

    TestData tData;

    public bool TestMode {
        get {
            return _testMode;
        }
        set {
            _testMode = value;

            testModeObj.gameObject.SetActive(_testMode);

            // Turning test mode on replaces tData with a fresh 20-slot record, discarding earlier
            // results. Turning it off keeps them.
            if (value) {
                tData = new TestData();
                tData.detail = new TestDetail[20];
            }
        }
    }

    public void StartTestMode() {
        TestMode = true;
        LevelMode = false;

        // This must come after TestMode = true, because that setter creates tData.
        tData.dateTime = DateTime.Now.ToString();

        testModeObj.timer.RunTimer();

        LoadQTest();
    }

    void TestComplete() {
        UIManager.Instance.ShowScreen(UIManager.Screens.TestResult);

        // Counts the questions flagged correct. The elapsed time is read before EndTimer runs.
        var correct = from c in tData.detail
                      where c.isCorrect == true
                      select c;

        tData.correctCount = correct.Count();
        tData.timeTaken = testModeObj.timer.curStrTime;

        testModeObj.timer.EndTimer();

        // SendMessage calls ShowResults on the result screen's components with tData.
        UIManager.Instance.uiScreens[(int)UIManager.Screens.TestResult].SendMessage("ShowResults", tData);
    }

    void LoadQTest() {
        // CurrQ is raised before the check. When it goes from 19 to 20 the test ends without
        // loading, so slots 0..19 are the only ones written.
        testModeObj.CurrQ++;

        if (testModeObj.CurrQ >= 20) {
            TestComplete();
            return;
        }

        testModeObj.Is3D = UnityEngine.Random.Range(0, 100) > 50;

        if (testModeObj.Is3D)
            LoadQ3D();
        else
            LoadQ2D();

        // The record is made after loading, because LoadQ3D and LoadQ2D set currQKey. isCorrect
        // starts false.
        tData.detail[testModeObj.CurrQ] = new TestDetail(currQKey, testModeObj.Is3D ? DartCategory.Three : DartCategory.Two, false);
    }

    #endregion

    #region LEVEL MODE

    [HideInInspector]
    public bool LevelMode {
        get {
            return _levelMode;
        }
        set {
            _levelMode = value;

            levelModeObj.gameObject.SetActive(_levelMode);

            if (!_levelMode) {
                levelModeObj._1dartMode.gameObject.SetActive(false);
            }

            foreach (var g in infoIcons)
                g.SetActive(!_levelMode);
        }
    }

    #endregion

    #region OTHER

    bool isInProcess;

    public void TurnComplete(bool success) {
        boardCanvas.Reset();

        isInProcess = false;

        SoundsMan.Instance.PlaySuccessFailure(success);

        // LevelMode is checked first, so level mode wins if both flags are on.
        if (LevelMode || TestMode) {

            if (LevelMode) {
                levelModeObj.TurnComplete(success);
                return;
            }

            if (TestMode) {
                // In a test, a failed turn skips straight to the next question with no retry.
                if (success == false) {
                    LoadQTest();
                    return;
                }

                // This is overwritten on every successful turn, so the last turn's check stands.
                tData.detail[testModeObj.CurrQ].isCorrect = testModeObj.IsCorrectAnswer();

                if (testModeObj.Is3D) {
                    // A 3D question needs 3 successful turns and a 2D one needs 2 before the next
                    // question loads.
                    ++_3DMode.CurrTurn;

                    if (_3DMode.CurrTurn >= 3) {
                        LoadQTest();
                    }
                }
                else {
                    ++_2DMode.CurrTurn;

                    if (_2DMode.CurrTurn >= 2) {
                        LoadQTest();
                    }
                }
            }

            return;
        }


        if (success) {
            if (random3D) {
                ++_3DMode.CurrTurn;

                if (_3DMode.CurrTurn >= 3) {
                    LoadQ3D();
                }
            }
            else {
                ++_2DMode.CurrTurn;

                if (_2DMode.CurrTurn >= 2) {
                    LoadQ2D(); //Qestion ANswered CORRECT load new Question
                }
            }
        }
        else {
            // In practice a failure only resets the current question's value and keeps the same
            // question.
            if (random3D) _3DMode.ResetQValue(); else _2DMode.ResetQValue(); //NO Deduction For PREPRATION MODE
        }
    }

    public void ComputeValue(Dart _dart) {
        // Darts that arrive while a turn is still open are ignored.
        if (isInProcess) return;

        isInProcess = true;

        if (LevelMode) {
            levelModeObj.CheckAnswer(_dart);
            return;
        }

        if (TestMode) {
            testModeObj.CheckAnswer(currQKey, _dart);
            return;
        }

        if (random3D) _3DMode.CheckAnswer(currQKey, _dart);
        else _2DMode.CheckAnswer(currQKey, _dart);
    }

    #endregion

    #region LOAD QUESTIONS

    public void LoadQ2D() {
        _2DMode.Reset();

        // Picks a random index in [0, outer count) and maps it to a key of the 2-dart category.
        currQKey = DartsComputer.Instance.GetKey(DartCategory.Two, UnityEngine.Random.Range(0, DartsComputer.Instance.GetOuterCount(DartCategory.Two)));

        _2DMode.ansText.text = currQKey.ToString();

        _2DMode.AddSlip();
    }

    public void LoadQ3D() {
        _3DMode.Reset();

        // Only 3-dart keys of 80 or more are used. The query is enumerated twice, once for Count
        // and once for ElementAt.
        var preMadeKeys = from _dd in DartsComputer.Instance._3DartsDict
                          where _dd.Key >= 80
                          select _dd;
        currQKey = preMadeKeys.ElementAt(UnityEngine.Random.Range(0, preMadeKeys.Count())).Key;
        _3DMode.ansText.text = currQKey.ToString();
    }

    #endregion

    public void HitDetected(DartType dT, int value) {
        ComputeValue(new Dart(dT, value));
    }

    public void OnClickAnswer(bool _3D) {
        if (_3D) UIManager.Instance.hintCanvas.SetValues(currQKey, DartCategory.Three);
        else UIManager.Instance.hintCanvas.SetValues(currQKey, DartCategory.Two);
    }
}
