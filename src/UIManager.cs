using UnityEngine;

/// <summary>
/// Shows one screen at a time and keeps the chosen throw mode.
/// </summary>
public class UIManager : MonoBehaviour
{
    public enum Screens { MainMenu, LevelMenu, TestResult, Tutorial, Shop, InGame }

    /// <summary>
    /// One object per Screens value, in the enum's order.
    /// </summary>
    public GameObject[] uiScreens;
    /// <summary>
    /// 0 empty star on the game-over panel, 1 won star, 2 empty star on the level buttons.
    /// </summary>
    public Sprite[] starSp;
    public HintCanvas hintCanvas;
    /// <summary>
    /// One toggle per throw mode, indexed by the mode.
    /// </summary>
    public TglBtn[] throwModeBtns;

    const string THROW_MODE = "THROWMODE";
    int _throwMode;
    /// <summary>
    /// Every assignment writes the value to PlayerPrefs and saves it straight away.
    /// </summary>
    public int ThrowMode
    {
        get { return _throwMode; }
        set
        {
            _throwMode = value;
            PlayerPrefs.SetInt(THROW_MODE, _throwMode);
            PlayerPrefs.Save();
        }
    }

    void Start()
    {
        // Sets the backing field directly, so loading does not write the value back.
        _throwMode = PlayerPrefs.GetInt(THROW_MODE, ThrowModeState.JOYSTICK);
        ShowThrowMode();
        ShowScreen(Screens.MainMenu);
    }

    public void SetThrowMode(int mode)
    {
        ThrowMode = mode;
        ShowThrowMode();
    }

    void ShowThrowMode()
    {
        for (int i = 0; i < throwModeBtns.Length; i++)
            throwModeBtns[i].SetState(i == _throwMode);
    }

    public void ShowScreen(int screen)
    {
        ShowScreen((Screens)screen);
    }

    /// <summary>
    /// The others are hidden first, so the board that a game screen turns on stays on.
    /// </summary>
    public void ShowScreen(Screens screen)
    {
        BoardCanvas.gameStarted = screen == Screens.InGame || screen == Screens.Tutorial;
        for (int i = 0; i < uiScreens.Length; i++)
        {
            if (i != (int)screen)
                uiScreens[i].SetActive(false);
        }
        uiScreens[(int)screen].SetActive(true);
    }

    static UIManager _instance;

    public static UIManager Instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType<UIManager>();
            return _instance;
        }
    }
}
