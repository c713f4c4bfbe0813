/*
 * Keeps per-level progress (an unlocked flag and stars won) for 150 levels in a binary file under
 * the persistent data path, and mirrors it onto the Level components found under pages "Page1" to
 * "Page8". Awake gathers those components, writes default data when the PlayerPrefs key or the
 * file is missing, then loads the file. Loading counts unlocked levels into the static
 * levelsUnlocked and sums stars into TopUserInfo's XpWon. UnlockLevel records a result, unlocks
 * the next level and saves. OnEnable reads levelsUnlocked to decide whether to show the
 * achievement dialog.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public GameObject achObj;
    public Text titleTextAchDialog;
    public Transform pagesParent;
    [HideInInspector]
    public LevelData[] levelData;
    public ScrollRect sRect;

    /// <summary>
    /// Counted from the file in LoadData, raised by one in UnlockLevel for each newly unlocked
    /// level, and set to 151 after the last level.
    /// </summary>
    public static int levelsUnlocked;
    public static int currentLevel = 0;

    /// <summary>
    /// Filled in page order and then child order, so entry i is drawn from levelData[i].
    /// </summary>
    private List<Level> levels = new List<Level>();

    private const string fileName = "playerLevelData.dat";
    private static LevelManager _instance;
    private void Awake()
    {
        SetReferences();  
        // On first launch, or when the file is gone: default data is written first, so LoadData
        // finds a file.
        if (!PlayerPrefs.HasKey("Level") || !File.Exists(fileLoc))
        {
            PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.Save();
            InitData();           
        }
        LoadData();
    }

    private void SetReferences()
    {
        levels.Clear();
        // The order of pages and of children within each page fixes the index each Level component
        // gets.
        for (int i = 1; i <= 8; i++)
        {
            Level[] _levels = pagesParent.Find("Page" + i).GetComponentsInChildren<Level>();
            for (int j = 0; j < _levels.Length; j++)
            {
                levels.Add(_levels[j]);
            }
        }
    }

    private void OnEnable()
    {
        achObj.SetActive(false);
        // True only for 21, 41, 61, 81, 101 or 121. For example, 41 shows the title for
        // GetTitle(40).
        if(levelsUnlocked > 1 && levelsUnlocked <= 121 && (levelsUnlocked-1) % 20 == 0)
        {
            titleTextAchDialog.text = string.Format("You are Now {0}", LevelGenerator.GetTitle(levelsUnlocked - 1));
            achObj.SetActive(true);            
        }
        // Runs after the check above. 151 is only reached through UnlockLevel on the final level.
        if(levelsUnlocked == 151)
        {
            achObj.SetActive(true);
            titleTextAchDialog.text = "You have completed Darts Maths Trainer!!!";
        }
    }

    /// <summary>
    /// lvl is a zero-based index. stWon replaces the stored stars even when it is lower. For
    /// example, finishing index 3 unlocks index 4 if it was locked.
    /// </summary>
    public void UnlockLevel(int lvl, int stWon)
    {
        levelData[lvl].starWon = stWon;
        levels[lvl].SetValue(levelData[lvl]);
        // Index 149 is the last of 150 entries, so there is no next entry to unlock.
        if (lvl >= 149)
        {
            levelsUnlocked = 151;
            Save();
            return;
        }
        // Replaying a level whose successor is already unlocked leaves the count unchanged.
        if (!levelData[lvl+1].isUnlock)
        {
            levelsUnlocked++;
            levelData[lvl + 1] = new LevelData(true, 0);
            levels[lvl + 1].SetValue(levelData[lvl + 1]);            
        }
        Save();
    }

    public void LoadLevel(int id)
    {
        UIManager.Instance.ShowScreen(UIManager.Screens.InGame);
        GameManager.Instance.LoadLevel(id);        
    }

    private void InitData()
    {
        // Only index 0 starts unlocked; the rest use the default constructor.
        LevelData[] _ld = new LevelData[150];
        _ld[0]= new LevelData(true, 0);
        for (int i = 1; i < 150; i++)
        {
            _ld[i] = new LevelData();
        }
        Save(_ld);
    }

    private void LoadData()
    {
        levelData = Load();
        levelsUnlocked = 0;
        // Unlike the calls in UnlockLevel, this SetValue overload also receives the index.
        for (int i = 0; i < levels.Count; i++)
        {            
            levels[i].SetValue(levelData[i],i);
            if (levelData[i].isUnlock)
            {
                levelsUnlocked++;
            }
        }
        // Save repeats this sum, so XpWon follows every change to the stars.
        int _totalStars = 0;
        foreach (var item in levelData)
        {
            _totalStars += item.starWon;
        }
        TopUserInfo.Instance.XpWon = _totalStars;
    }

    /// <summary>
    /// Cross platform file location
    /// </summary>
    public string fileLoc
    {
        get
        {
            return string.Format("{0}/{1}", Application.persistentDataPath, fileName);

        }
    }

    /// <summary>
    /// Save the level data to file
    /// </summary>
    public void Save()
    {
        int _totalStars = 0;
        foreach (var item in levelData)
        {
            _totalStars += item.starWon;
        }
        TopUserInfo.Instance.XpWon = _totalStars;
        Save(levelData);
    }

    /// <summary>
    /// Save the level data to file
    /// </summary>
    /// <param name="ld"></param>
    private void Save(LevelData[] ld)
    {
        BinaryFormatter bFormatter = new BinaryFormatter();
        // FileMode.Create truncates an existing file before the new array is written.
        FileStream fStream = File.Open(fileLoc, FileMode.Create);

        bFormatter.Serialize(fStream, ld);
        fStream.Close();
    }

    /// <summary>
    /// Loaded the level data file into local variable
    /// </summary>
    private LevelData[] Load()
    {
        // An empty array is returned when no file exists; Awake writes one before loading.
        LevelData[] td = new LevelData[0];

        if (File.Exists(fileLoc))
        {
            BinaryFormatter bFormatter = new BinaryFormatter();
            // The binder limits which types deserialization may create.
            bFormatter.Binder = new SaveDataBinder();
            using FileStream fStream = File.Open(fileLoc, FileMode.Open);

            td = (LevelData[])bFormatter.Deserialize(fStream);
            fStream.Close();
        }
        return td;
    }

    public static LevelManager Instance
    {
        get
        {
            // Looked up once and then cached in _instance.
            if (_instance == null)
            {
                _instance = FindObjectOfType<LevelManager>();                
            }

            return _instance;
        }
    }
}
