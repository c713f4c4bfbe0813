/*
 * Keeps the 20 most recent test results in a binary file and shows them on the TestItem rows under
 * parentTestList. ShowResults loads the list, shifts every entry down one place so the oldest is
 * dropped, puts the new result first, saves, and redraws. LoadData hides all rows, then fills one
 * row per stored result. The td field keeps the last loaded list, which ShowStats hands to the
 * stats canvas.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public class ResultsManager : MonoBehaviour
{
    [HideInInspector]
    public TestItem[] testItem;
    public Transform parentTestList;
    public TestDetailCanvas tDetailCanvas;
    public StatsCanvas stCanv;

    /// <summary>
    /// Replaced on each LoadData and ShowResults; ShowStats reads it.
    /// </summary>
    private TestData[] td;

    private const string fileName = "playerData.dat";
    private static ResultsManager _instance;

    private void Awake()
    {
        testItem = parentTestList.GetComponentsInChildren<TestItem>();        
        // On first launch, or when the file is gone: 20 placeholder results are written, because
        // ShowResults shifts through indices 0 to 19 and needs the file to hold that many.
        if (!PlayerPrefs.HasKey("First") || !File.Exists(fileLoc))
        {
            PlayerPrefs.SetInt("First", 1);
            PlayerPrefs.Save();
            AddDummyData();
        }
        LoadData();
    }

    public void ShowResults(TestData tData)
    {
        td = Load();
        // The loop runs downward so each entry is copied before it is overwritten: td[1] moves to
        // td[2] before td[0] moves to td[1]. Running upward would copy td[0] into every slot.
        for (int i = 19; i > 0; i--)
        {
            td[i] = td[i - 1];
        }
        td[0] = tData;
        Save(td);
        LoadData();
    }
    public void ShowStats()
    {
        SoundsMan.Instance.PlayClick();
        stCanv.ShowStats(td);
    }
    private void LoadData()
    {
        // Hiding first leaves any rows beyond the stored results hidden, since SetValue is only
        // called for the filled rows.
        foreach (var item in testItem)
        {
            item.gameObject.SetActive(false);
        }
        td = Load();
        // Needs at least td.Length rows in testItem.
        for (int i = 0; i < td.Length; i++)
        {
            testItem[i].SetValue(td[i]);
        }
    }
    public void AddDummyData()
    {
       TestData[] tData=new TestData[20];
        for (int i = 0; i < 20; i++)
        {
            // Each placeholder has 20 details, all category One, key 0 and correct, stamped with
            // the current time and "00:00".
            TestDetail[] tDetails = new TestDetail[20];
            for (int j = 0; j < 20; j++)
            {
                tDetails[j]._cat = DartCategory.One;
                tDetails[j].key = 0;
                tDetails[j].isCorrect = true;
            }
            tData[i] = new TestData(System.DateTime.Now.ToString(),"00:00",tDetails, 0);
        }
        Save(tData);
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
    /// Save the playerData to file
    /// </summary>
    /// <param name="td"></param>
    public void Save(TestData[] td)
    {
        BinaryFormatter bFormatter = new BinaryFormatter();
        // FileMode.Create truncates an existing file before writing.
        FileStream fStream = File.Open(fileLoc, FileMode.Create);

        bFormatter.Serialize(fStream, td);
        fStream.Close();
    }

    /// <summary>
    /// Loaded the playerData file into local variable
    /// </summary>
    public TestData[] Load()
    {
        // An empty array is returned when no file exists.
        TestData[] td = new TestData[0];

        if (File.Exists(fileLoc))
        {
            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Binder = new SaveDataBinder();
            using FileStream fStream = File.Open(fileLoc, FileMode.Open);

            td = (TestData[])bFormatter.Deserialize(fStream);
            fStream.Close();
        }
        return td;
    }

    public static ResultsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ResultsManager>();
            }

            return _instance;
        }
    }
}
