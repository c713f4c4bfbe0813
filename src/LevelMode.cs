/*
 * Runs one level of three questions. StartLevelMode resets stars, board and answers, starts the
 * timer and calls LoadQ. LoadQ advances CurrQ, fires a star for each correct answer so far, and
 * either sets up the next question's dart panel from the level table or, after the third question,
 * shows the game-over panel. Darts go through CheckAnswer to the active panel, and TurnComplete,
 * given each turn's result, records successes and moves on.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMode : MonoBehaviour
{
    public GameOver gameOverPanel;
    public Animator[] star;
    public Text lvlText;
    public _3DartMode _3dartMode;
    public _2DartMode _2dartMode;
    public _1DartMode _1dartMode;
    public Timer timer;

    private int _currQ;
    [HideInInspector]
    internal int currQKey;
    private int _currMode;
    private int _currLvl;

    public int CurrQ
    {
        get
        { return _currQ; }
        set
        {
            _currQ = value;
        }
    }

    /// <summary>
    /// One flag per question, set only on success; StartLevelMode replaces it with a fresh array,
    /// and LoadQ and ShowGameOver count its true entries.
    /// </summary>
    private bool[] ans = new bool[3];

    public int CurrMode
    {
        get
        { return _currMode; }
        set
        {
            _currMode = value;
            this._3dartMode.gameObject.SetActive(_currMode == 3);
            this._2dartMode.gameObject.SetActive(_currMode == 2);
            this._1dartMode.gameObject.SetActive(_currMode == 1);
        }
    }

    public void CheckAnswer(Dart _dart)
    {
        switch (CurrMode)
        {
            case 1:
                _1dartMode.CheckAnswer(this.currQKey, _dart);
                break;
            case 2:
                _2dartMode.CheckAnswer(this.currQKey, _dart);
                break;
            case 3:
                _3dartMode.CheckAnswer(this.currQKey, _dart);
                break;
            default:
                break;
        }
    }

    public void TurnComplete(bool success)
    {

        // A failed turn moves straight to the next question and leaves ans[CurrQ] false, so one
        // miss loses that question's star with no retry.
        if (!success)
        {
            LoadQ();

        }
        else
        {

            switch (CurrMode)
            {
                case 1:
                    ans[CurrQ] = success;
                    LoadQ();
                    break;
                case 2:
                    _2dartMode.CurrTurn = _2dartMode.CurrTurn + 1;
                    // A two-dart question counts only after two successful turns; the first
                    // success just advances the panel's turn counter.
                    if (_2dartMode.CurrTurn >= 2)
                    {
                        ans[CurrQ] = success;
                        LoadQ();

                    }
                    break;
                case 3:
                    _3dartMode.CurrTurn = _3dartMode.CurrTurn + 1;
                    
                    // On slip levels, LevelSlip runs after the first successful three-dart turn,
                    // when CurrTurn has just become 1.
                    if (LevelGenerator.SlipEnabled(CurrLevel) && _3dartMode.CurrTurn == 1)
                    {
                        _3dartMode.LevelSlip();
                    }

                    if (_3dartMode.CurrTurn >= 3)
                    {
                        ans[CurrQ] = success;
                        LoadQ();
                    }
                    break;
            }

        }
    }
    
    public void StartLevelMode(int currLvl)
    {

        foreach (Animator a in star)
        {
            a.Play("idle");
        }

        GameManager.Instance.boardCanvas.Reset();
        gameOverPanel.gameObject.SetActive(false);
        // Starts at -1 so that the first LoadQ increments it to question 0.
        this.CurrQ = -1;
        ans = new bool[3];
        float _time = 30;

        // Indexes below 20 get 30 seconds and all others get 60, because both branches set 60.
        if (currLvl >= 20 && currLvl < 80)
        { _time = 60; }

        if (currLvl >= 80)
        { _time = 60; }

        timer.RunTimerLevel(_time);
        // Sets both this property and LevelManager.currentLevel, and must come before LoadQ, which
        // reads levels[CurrLevel].
        this.CurrLevel = LevelManager.currentLevel = currLvl;
        LoadQ();
    }

    public void ShowGameOver(bool timerEnd = false)
    {
        GameManager.Instance.boardCanvas.GameIsOver();
        timer.EndTimer();
        int _corr = 0;
        foreach (bool b in ans)
        {
            if (b)
            {
                _corr++;
            }
        }
        gameOverPanel.LevelComplete(_corr);
    }


    public int CurrLevel
    {
        get
        { return _currLvl; }
        set
        {
            _currLvl = value;
            // The "00" format pads to two digits: index 4 shows "Level: 05", and index 149 shows
            // "Level: 150".
            this.lvlText.text = string.Format("Level: {0:00}", _currLvl + 1);
        }
    }


    private void LoadQ()
    {
        CurrQ++;
        int _corr = 0;
        foreach (bool b in ans)
        {
            if (b)
            {
                _corr++;
            }
        }
        // Fires "won" on the first _corr stars at every load, so stars already won get the trigger
        // again; star needs at least three animators.
        for (int i = 0; i < _corr; i++)
        {
            star[i].SetTrigger("won");
        }

        if (CurrQ >= 3)
        {
            this.ShowGameOver();
        }
        else
        {
            CurrMode = LevelGenerator.levels[CurrLevel].modes[CurrQ];
            currQKey = LevelGenerator.levels[CurrLevel].keys[CurrQ];
            switch (CurrMode)
            {
                case 1:
                    _1dartMode.Reset();
                    _1dartMode.ansText.text = currQKey.ToString();
                    break;
                case 2:
                    _2dartMode.Reset();
                    _2dartMode.ansText.text = currQKey.ToString();
                    if (LevelGenerator.SlipEnabled(CurrLevel))
                    {
                        _2dartMode.LevelSlip();
                    }
                    break;
                case 3:
                    _3dartMode.Reset();
                    _3dartMode.ansText.text = currQKey.ToString();
                    break;
            }
        }
    }
}
