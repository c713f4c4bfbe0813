// The host's part of the example: it builds the objects that the game's scene would hold, wired as
// the scripts' fields say, runs the player loop on the Unity stand-in and reads commands on stdin.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// The numbers of a standard board, clockwise from the top.
    /// </summary>
    static readonly int[] BoardOrder = { 20, 1, 18, 4, 13, 6, 10, 15, 2, 17, 3, 19, 7, 16, 8, 11, 14, 9, 12, 5 };

    /// <summary>
    /// Loads the scene, then runs one command per input line until end of input. At the end, Unload
    /// sends OnDisable and destroys every object, so no scene state outlives the run.
    /// </summary>
    public static void Main(string[] args)
    {
        // The first argument names the data folder, else "data". Setting Host.DataPath creates the
        // folder and rereads PlayerPrefs from it, so values such as UIManager's saved throw mode
        // come from that folder.
        Load(args.Length > 0 ? args[0] : "data");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Each command is caught on its own, so one bad line (an unknown root name in Find, or
            // a missing word such as "wait" with no number) prints its message and the session
            // goes on.
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Command failed: " + e.Message);
            }
        }
        Host.Unload();
    }

    /// <summary>
    /// Loads the scene with its data in folder and runs its first frame.
    /// </summary>
    public static void Load(string folder)
    {
        // The path must be set before LoadScene, because scripts read PlayerPrefs when they start.
        // The Frame after loading runs Start on every active script; for example, UIManager.Start
        // restores the throw mode and shows the main menu.
        Host.DataPath = folder;
        Host.LoadScene(Build);
        Host.Frame();
    }

    /// <summary>
    /// Splits on single spaces and drops empty entries, so repeated spaces don't matter, and a
    /// blank line does nothing. The first word picks the command, and the words after it are its
    /// arguments.
    /// </summary>
    public static void Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return;
        switch (w[0])
        {
            case "call":
                // For "call path method args", the words after the method name are joined back
                // with single spaces and parsed by Arg as one value. For example, "call Managers
                // SetThrowMode 2" passes the int 2. With no fourth word, the message is sent with
                // no argument.
                if (w.Length > 3)
                    Find(w[1]).SendMessage(w[2], Arg(string.Join(" ", w.Skip(3))));
                else
                    Find(w[1]).SendMessage(w[2]);
                break;
            case "click":
                // Runs the button's click handlers directly, without going through pointer input.
                Find(w[1]).GetComponent<Button>().onClick.Invoke();
                break;
            case "tap":
                // With two numbers this taps that pixel; with one word it taps a board section by
                // its code, as in "tap T20". Press and release happen in separate frames, so
                // Host.ReadInput gives scripts a down frame and then an up frame.
                Vector2 at = w.Length > 2 ? new Vector2(Number(w[1]), Number(w[2])) : Spot(w[1]);
                Pointer(at, true);
                Pointer(at, false);
                break;
            case "drag":
                Vector2 from = Spot(w[1]), to = Spot(w[2]);
                // Eleven pressed frames at i/10 of the way, from the start point up to the end
                // point inclusive, then a release at the end. For example, from (100,100) to
                // (200,300), i = 5 gives (150,200).
                for (int i = 0; i <= 10; i++)
                    Pointer(from + (to - from) * (i / 10f), true);
                Pointer(to, false);
                break;
            case "pinch":
                // Two touches sit on a horizontal line through the screen centre, and their
                // distance goes from the first number to the second over 11 frames. For "pinch 100
                // 300": i = 0 gives half = 50, i = 5 gives (100 + 200·0.5)/2 = 100, and i = 10
                // gives 150, so the touches end 300 apart.
                Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
                for (int i = 0; i <= 10; i++)
                {
                    float half = (Number(w[1]) + (Number(w[2]) - Number(w[1])) * i / 10f) / 2;
                    Host.SetTouches(centre - new Vector2(half, 0), centre + new Vector2(half, 0));
                    Host.Frame();
                }
                // With no positions, SetTouches lifts every touch, and the extra frame lets
                // scripts see that the touches have ended.
                Host.SetTouches();
                Host.Frame();
                break;
            case "wait":
                // Host.Run performs ceil(seconds·30) frames of 1/30 s, so "wait 0.5" runs 15
                // frames.
                Host.Run(Number(w[1]));
                break;
            case "show":
                // Prints each root in creation order, depth first, using slash-joined names like
                // the paths Find accepts.
                foreach (GameObject root in Host.Roots)
                    Show(root.transform, root.name);
                break;
            default:
                Console.WriteLine("Unknown command: " + w[0]);
                break;
        }
    }

    /// <summary>
    /// The object at a path of names from a root, active or not.
    /// </summary>
    public static GameObject Find(string path)
    {
        // Splits only at the first slash. The first part must match a root's name, and the first
        // matching root wins; the rest goes to Transform.Find. For example, "Board/Sections/T20"
        // finds root "Board", then "Sections/T20" under it. Linq's First throws when no root
        // matches.
        string[] names = path.Split('/', 2);
        GameObject root = Host.Roots.First(r => r.name == names[0]);
        return names.Length == 1 ? root : root.transform.Find(names[1]).gameObject;
    }

    /// <summary>
    /// The screen pixel where the board section with that code is drawn.
    /// </summary>
    public static Vector2 Spot(string code)
    {
        // The code must be a child name under Board/Sections as Build gives them: "20", "T20",
        // "D20", "SBull" or "Bull". The section's world position goes through the main camera to
        // screen pixels.
        return Camera.main.WorldToScreenPoint(Find("Board/Sections/" + code).transform.position);
    }

    static void Pointer(Vector2 at, bool pressed)
    {
        // Host reads the pointer only when a frame begins, so the pointer is set first and a frame
        // is then run to make it visible to scripts.
        Host.SetPointer(at, pressed);
        Host.Frame();
    }

    static float Number(string s)
    {
        // The invariant culture makes "0.5" parse the same on any machine locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static object Arg(string s)
    {
        int i;
        float f;
        // The order matters: float would also accept "3", so int is tried first to keep whole
        // numbers as ints for methods that take an int. Examples: "3" gives int 3, "3.5" gives
        // float 3.5, "true" gives a bool, and "two words" stays a string.
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            return f;
        if (s == "true" || s == "false")
            return s == "true";
        return s;
    }

    static void Show(Transform t, string path)
    {
        // An inactive object returns before its children are visited, so the whole inactive
        // subtree is left out of the listing.
        if (!t.gameObject.activeSelf)
            return;
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        // Text takes precedence over Image. Newlines become " | " so each object stays on one
        // output line, and a null text prints as empty.
        string what = text != null ? (text.text ?? string.Empty).Replace("\n", " | ")
            : image != null ? (image.sprite != null ? image.sprite.name : "no sprite") : "active";
        Console.WriteLine(path + ": " + what);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }

    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
            g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Makes the object and returns only the new component; the component's gameObject reaches the
    /// object itself.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Image Picture(string name, Transform parent, Sprite sprite)
    {
        Image image = Add<Image>(name, parent);
        image.sprite = sprite;
        return image;
    }

    /// <summary>
    /// Art is blank: a sprite or clip is a named placeholder.
    /// </summary>
    static Sprite Art(string name)
    {
        // The sprite carries only a name, which the show command prints.
        return new Sprite { name = name };
    }

    static Animator Clip(GameObject g, string name, string method)
    {
        // Reuses an existing Animator, so one object can hold several clip events; DartPanel
        // registers both "correct" and "wrong" on the same Animator.
        Animator anim = g.GetComponent<Animator>() ?? g.AddComponent<Animator>();
        anim.AddClipEvent(name, method, 0.5f);
        return anim;
    }

    static Image[] Stars(Transform parent)
    {
        return new[] { Picture("Star1", parent, null), Picture("Star2", parent, null), Picture("Star3", parent, null) };
    }

    static GameObject Panel(string name, Transform parent)
    {
        // Panels start inactive and carry a DD component.
        GameObject g = Obj(name, parent, false);
        g.AddComponent<DD>();
        return g;
    }

    /// <summary>
    /// The panel starts hidden, and it gets one QObj per dart. _1DartMode.CheckAnswer writes
    /// qObj[n].txt and sets the "correct" or "wrong" trigger, and CheckResult compares the darts
    /// answered right with qObj.Length, so the darts argument sets how long a finish is. Each clip
    /// calls AnimEndCorrect or AnimEndWrong on its QObj.
    /// </summary>
    static T DartPanel<T>(string name, Transform parent, int darts, Transform board) where T : _1DartMode, new()
    {
        T p = Add<T>(name, parent, false);
        p.ansText = Add<Text>("Answer", p.transform);
        p.board = board;
        p.qObj = new QObj[darts];
        for (int i = 0; i < darts; i++)
        {
            QObj q = p.qObj[i] = Add<QObj>("Q" + (i + 1), p.transform);
            q.txt = q.gameObject.AddComponent<Text>();
            q._anim = Clip(q.gameObject, "correct", "AnimEndCorrect");
            Clip(q.gameObject, "wrong", "AnimEndWrong");
        }
        return p;
    }

    static Timer TimerObj(Transform parent)
    {
        Timer timer = Add<Timer>("Timer", parent);
        timer.timerText = timer.gameObject.AddComponent<Text>();
        return timer;
    }

    /// <summary>
    /// Runs inside Host.LoadScene while messages are held, so every field is wired before any Awake
    /// or OnEnable. Roots are created in this order, which is the order in which show prints them
    /// and in which Update runs.
    /// </summary>
    static void Build()
    {
        Camera cam = Add<Camera>("Main Camera", null);
        cam.orthographic = true;
        cam.orthographicSize = 3;
        cam.gameObject.AddComponent<PinchZoom>().cam = cam;

        GameObject managers = Obj("Managers", null);
        UIManager ui = managers.AddComponent<UIManager>();
        managers.AddComponent<CurrencyMan>().currText = new[] { Add<Text>("Coins", managers.transform) };
        managers.AddComponent<DartsComputer>();
        SoundsMan sounds = managers.AddComponent<SoundsMan>();
        sounds.source = managers.AddComponent<AudioSource>();
        sounds.successClip = new AudioClip { name = "success" };
        sounds.failureClip = new AudioClip { name = "failure" };
        sounds.clickClip = new AudioClip { name = "click" };
        managers.AddComponent<TopUserInfo>().xpText = Add<Text>("XP", managers.transform);
        managers.AddComponent<IAPManager>();
        managers.AddComponent<ShopManager>();
        GS.FBManager share = managers.AddComponent<GS.FBManager>();

        // The board, on the plane z = lastZ: per number an inner single, triple, outer single and
        // double, then the bulls.
        GameObject board = Obj("Board", null, false);
        BoardCanvas bc = board.AddComponent<BoardCanvas>();
        Transform sections = Obj("Sections", board.transform).transform;
        sections.localPosition = new Vector3(0, 0, BoardCanvas.lastZ);
        // Entry i sits at i·18° clockwise from the top, with x = sin and y = cos. Its inner
        // single, triple, outer single and double lie at radii 0.55, 1.0, 1.3 and 1.62. For
        // example, i = 5 (number 6) is at 90°, so T6 is at (1,0). DartObject scores whichever
        // section is nearest to the landing point, so these points act as section centres.
        for (int i = 0; i < BoardOrder.Length; i++)
        {
            float angle = i * 18 * Mathf.Deg2Rad;
            Vector3 dir = new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0);
            string n = BoardOrder[i].ToString();
            Obj(n, sections).transform.localPosition = dir * 0.55f;
            Obj("T" + n, sections).transform.localPosition = dir * 1.0f;
            // The outer single has the same name as the inner one, so DartChunk parses both as
            // single hits of that number.
            Obj(n, sections).transform.localPosition = dir * 1.3f;
            Obj("D" + n, sections).transform.localPosition = dir * 1.62f;
        }
        // The outer bull sits 0.12 above the centre and the bull at the centre, so a landing near
        // the middle scores whichever of the two is closer.
        Obj("SBull", sections).transform.localPosition = new Vector3(0, 0.12f, 0);
        Obj("Bull", sections).transform.localPosition = Vector3.zero;
        bc.dartBoardParent = sections;
        GameObject dart = Obj("Dart", board.transform);
        bc.dartObj = dart.AddComponent<DartObject>();
        bc.dartObj.rb = dart.AddComponent<Rigidbody>();
        // The dart and BoardCanvas share the same Sections transform, so the nearest-section
        // search covers exactly the sections laid out above.
        bc.dartObj.dartBoardParent = sections;
        dart.AddComponent<Rotation>();
        bc.targetCircle = Add<TargetCircle>("TargetCircle", board.transform, false);
        GameObject swipeUp = Obj("SwipeUp", board.transform, false);

        Transform screens = Obj("UI", null).transform;
        // UIManager.ShowScreen indexes this array by the Screens value, so the six objects must
        // follow the enum's order: MainMenu, LevelMenu, TestResult, Tutorial, Shop, InGame.
        ui.uiScreens = new GameObject[6];

        GameObject mainMenu = ui.uiScreens[0] = Obj("MainMenu", screens, false);
        ExitGetPro getPro = Add<ExitGetPro>("Panel", Obj("GetPro", mainMenu.transform).transform);
        getPro._anim = Clip(getPro.gameObject, "out", "HideObject");
        Transform modes = Obj("ThrowModes", mainMenu.transform).transform;
        // The toggles are indexed by throw mode, so Drag is 0 (JOYSTICK), Circle is 1 (target
        // circle) and Press is 2 (throw on press).
        ui.throwModeBtns = new[] { "Drag", "Circle", "Press" }.Select(name =>
        {
            TglBtn t = Add<TglBtn>(name, modes);
            t.onObj = Obj("On", t.transform);
            t.offObj = Obj("Off", t.transform);
            return t;
        }).ToArray();

        LevelManager levels = (ui.uiScreens[1] = Obj("LevelMenu", screens, false)).AddComponent<LevelManager>();
        levels.sRect = levels.gameObject.AddComponent<ScrollRect>();
        levels.pagesParent = Obj("Pages", levels.transform).transform;
        Sprite lockSp = Art("lock");
        // Eight pages of up to 20 levels each, capped at 150. The last page, p = 7, runs i from
        // 140 to 149, so it holds levels 141 to 150.
        for (int p = 0; p < 8; p++)
        {
            Transform page = Obj("Page" + (p + 1), levels.pagesParent).transform;
            for (int i = p * 20; i < Math.Min(150, p * 20 + 20); i++)
            {
                Level level = Add<Level>("Level" + (i + 1), page);
                level.btn = level.gameObject.AddComponent<Button>();
                level.levelText = Add<Text>("Text", level.transform);
                level.lockImg = Picture("Lock", level.transform, lockSp);
                level.starImg = Stars(level.transform);
            }
        }
        levels.achObj = Panel("Achievement", levels.transform);
        levels.titleTextAchDialog = Add<Text>("Title", levels.achObj.transform);

        ResultsManager results = (ui.uiScreens[2] = Obj("TestResult", screens, false)).AddComponent<ResultsManager>();
        results.parentTestList = Obj("List", results.transform).transform;
        results.tDetailCanvas = Panel("TestDetailCanvas", results.transform).AddComponent<TestDetailCanvas>();
        results.tDetailCanvas.titleText = Add<Text>("Title", results.tDetailCanvas.transform);
        results.tDetailCanvas.parentList = Obj("List", results.tDetailCanvas.transform).transform;
        // Both the test list and the detail list get 20 rows, matching the 20 questions that
        // StatsCanvas scores each test out of.
        for (int i = 1; i <= 20; i++)
        {
            TestItem row = Add<TestItem>("Row" + i, results.parentTestList);
            row.clickBtn = row.gameObject.AddComponent<Button>();
            row.itemText = Add<Text>("Date", row.transform);
            row.timeText = Add<Text>("Time", row.transform);
            TestItemDetail detail = Add<TestItemDetail>("Detail" + i, results.tDetailCanvas.parentList);
            detail.clickBtn = detail.gameObject.AddComponent<Button>();
            detail.statusImg = Picture("Status", detail.transform, null);
            detail.itemText = Add<Text>("Key", detail.transform);
        }
        results.stCanv = Panel("StatsCanvas", results.transform).AddComponent<StatsCanvas>();
        results.stCanv.statsText = Add<Text>("Text", results.stCanv.transform);

        TutorManager tutor = (ui.uiScreens[3] = Obj("Tutorial", screens, false)).AddComponent<TutorManager>();
        // The tutorial shares the board canvas and the sections with the game screen.
        tutor.bCanvas = bc;
        tutor.infoText = Add<Text>("Info", tutor.transform, false);
        tutor.tutObject = sections;
        tutor.gameOverPanel = Obj("EndPanel", tutor.transform, false);
        tutor.swipeUp = swipeUp;

        GameObject shop = ui.uiScreens[4] = Obj("Shop", screens, false);
        PostSpin spin = Add<PostSpin>("PostSpin", shop.transform, false);
        spin.rewardTextFun = Add<Text>("Text", spin.transform);
        spin.rewardObject = Obj("Reward", shop.transform, false);
        spin.rewardText = Add<Text>("Text", spin.rewardObject.transform);

        GameManager game = (ui.uiScreens[5] = Obj("InGame", screens, false)).AddComponent<GameManager>();
        game.boardCanvas = bc;
        game.dartBoardParent = sections;
        game.infoIcons = new[] { Obj("HintBtn", game.transform) };
        // The one-dart panel is stored only on LevelMode, while the two- and three-dart panels go
        // on both GameManager and LevelMode.
        _1DartMode one = DartPanel<_1DartMode>("_1DartMode", game.transform, 1, sections);
        game._2DMode = DartPanel<_2DartMode>("_2DartMode", game.transform, 2, sections);
        game._3DMode = DartPanel<_3DartMode>("_3DartMode", game.transform, 3, sections);
        game.testModeObj = Add<TestMode>("TestMode", game.transform, false);
        game.testModeObj.countText = Add<Text>("Count", game.testModeObj.transform);
        game.testModeObj.timer = TimerObj(game.testModeObj.transform);
        LevelMode levelMode = game.levelModeObj = Add<LevelMode>("LevelMode", game.transform, false);
        levelMode._1dartMode = one;
        levelMode._2dartMode = game._2DMode;
        levelMode._3dartMode = game._3DMode;
        levelMode.lvlText = Add<Text>("Level", levelMode.transform);
        levelMode.timer = TimerObj(levelMode.transform);
        Transform stars = Obj("Stars", levelMode.transform).transform;
        levelMode.star = new[] { "Star1", "Star2", "Star3" }.Select(name => Add<Animator>(name, stars)).ToArray();
        GameOver over = levelMode.gameOverPanel = Add<GameOver>("GameOver", levelMode.transform, false);
        over.titleText = Add<Text>("Title", over.transform);
        over.descText = Add<Text>("Desc", over.transform);
        over.nextRelayImg = Picture("NextReplay", over.transform, null);
        // The order is next, then replay.
        over.nextReplaySp = new[] { Art("next"), Art("replay") };
        over.starImg = Stars(over.transform);
        over._anim = Clip(over.gameObject, "out", "PanelExited");
        // The share button starts hidden inside the game-over panel; FBManager.EnableShareBtn
        // shows or hides it.
        share.shareBtn = Obj("ShareBtn", over.transform, false);

        // This order must match UIManager.starSp: 0 is the empty star on the game-over panel, 1 is
        // a won star, and 2 is the empty star on level buttons.
        ui.starSp = new[] { Art("star-empty"), Art("star-won"), Art("star-empty-small") };
        // The hint canvas is a hidden root created last; HintCanvas.SetValues activates it when it
        // fills in the finishes.
        ui.hintCanvas = Panel("HintCanvas", null).AddComponent<HintCanvas>();
        ui.hintCanvas.hintText = Add<Text>("Text", ui.hintCanvas.transform);
    }
}
