/*
 * Moves a dart with the pointer and throws it at a board whose child pieces get DartChunk
 * components at start. While gameStarted is set, Update holds the dart's rigidbody at the cursor
 * on the DefDragZ plane. Depending on UIManager's ThrowMode, it throws on press, throws on release
 * toward the target circle, or fires on release. CurrentDartID keeps the chosen dart in
 * PlayerPrefs.
 */
using UnityEngine;

public class BoardCanvas : MonoBehaviour
{
    public Transform dartBoardParent;

    public DartObject dartObj;
    public TargetCircle targetCircle;

    public const float DefDragZ = 3f;
    public const float lastZ = 4.98f;

    public static bool gameStarted = false;

    public static bool rotXAxis;
    public static float xRotPos;

    DartChunk[] chunks;

    Vector2 firstPressPos;
    Vector2 currentSwipe;
    Vector3 curPosition;
    Vector3 aimPos, boardPos;
    const string CURR_DART = "CURRENTDART";
    static int _currDartID;
    /// <summary>
    /// Setting it saves to PlayerPrefs at once; Start fills the backing field directly, so loading
    /// does not write the value back.
    /// </summary>
    public static int CurrentDartID
    {
        get { return _currDartID; }
        set
        {
            _currDartID = value;
            PlayerPrefs.SetInt(CURR_DART, _currDartID);
            PlayerPrefs.Save();
        }
    }

    void Start()
    {
        _currDartID = PlayerPrefs.GetInt(CURR_DART,0);
        CreateBoard();
    }

    void Update()
    {
        if (!gameStarted)
            return;

        // Z is forced to DefDragZ so the dart is dragged on one fixed plane whatever the camera
        // returns.
        curPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, DefDragZ));
        curPosition.z = DefDragZ;
        boardPos = curPosition;
        boardPos.z = lastZ;
        rotXAxis = false;
        // Tilt applies only above world y 0: a cursor y of 0.5 gives -15, and any y at or below 0
        // gives 0.
        xRotPos = (curPosition.y > 0) ? -(curPosition.y * 30) : 0;
        if (Input.GetMouseButtonDown(0))
        {
            rotXAxis = true;
            firstPressPos = Input.mousePosition;
            targetCircle.gameObject.SetActive(UIManager.Instance.ThrowMode == 1);
            // Mode 2 throws on press, aiming at depth 5. The early return leaves the dart where it
            // was, and holding or releasing does not move or throw it again.
            if (UIManager.Instance.ThrowMode == 2)
            {
                if (gameStarted)
                    dartObj.SimulateThrow(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5)),false);
                return;
            }
            dartObj.rb.position = curPosition;
        }

        // While the button is held in modes other than 2, the dart follows the cursor and rotXAxis
        // stays set for this frame.
        if (Input.GetMouseButton(0) && UIManager.Instance.ThrowMode != 2)
        {
            rotXAxis = true;
            targetCircle.gameObject.SetActive(UIManager.Instance.ThrowMode == 1);
            dartObj.rb.position = curPosition;
        }
        if (Input.GetMouseButtonUp(0) && UIManager.Instance.ThrowMode != 2)
        {
            if (UIManager.Instance.ThrowMode == 1)
            {
                targetCircle.gameObject.SetActive(false);
                aimPos = targetCircle.transform.position;
                // Mode 1 aims at the circle's position with up to 0.25 of random scatter on x and
                // on y.
                aimPos.x += UnityEngine.Random.Range(-0.25f, 0.25f);
                aimPos.y += UnityEngine.Random.Range(-0.25f, 0.25f);
                if (gameStarted)
                    dartObj.SimulateThrow(aimPos,false);
            }
            else
            {
                // Other modes let go from the current cursor position and Fire with a zero vector.
                dartObj.rb.position = curPosition;

                if (gameStarted)
                    dartObj.Fire(false, Vector3.zero);
            }
        }
    }

    public void CreateBoard()
    {
        // GetComponentsInChildren then collects these along with any DartChunk on the parent or on
        // deeper objects.
        for (int i = 0; i < dartBoardParent.childCount; i++)
        {
            dartBoardParent.GetChild(i).gameObject.AddComponent<DartChunk>();
        }
        chunks = dartBoardParent.GetComponentsInChildren<DartChunk>();
    }
    private void OnEnable()
    {
        Reset();
    }
    /// <summary>
    /// Returns the hitPos of the first piece whose type and number match the dart, or Vector3.zero
    /// when none matches or the board is not built yet.
    /// </summary>
    public Vector3 GetTargetPos(Dart dx)
    {
        if(chunks!=null)
            foreach (DartChunk dc in chunks)
            {
                if (dc.dType == dx.type && dc.dNum == dx.value)
                    return dc.hitPos;
            }
        return Vector3.zero;
    }
    public void Reset()
    {
        targetCircle.transform.position = new Vector3(0, 0, lastZ);
        targetCircle.gameObject.SetActive(false);
        dartObj.Reset();
    }
    public void GameIsOver()
    {
        dartObj.GameIsOver();
    }
    public void SetActive(bool state)
    {
        gameObject.SetActive(state);
    }
}
