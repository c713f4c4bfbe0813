/*
 * Keeps the player's coin count, shows it in every linked Text and saves it to PlayerPrefs on each
 * change. It starts at 1000 when nothing is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyMan : MonoBehaviour
{
    public Text[] currText;
    int _currency;
    public int Currency
    {
        get { return _currency; }
        set
        {
            _currency = value;
            string s = _currency.ToString();
            foreach(Text t in currText)
                t.text = s;

            Save();
        }
    }

    void Start()
    {
        Load();
    }


    private void Load()
    {
        Currency = PlayerPrefs.GetInt(CURRENCY_COUNT, 1000);
    }

    private void Save()
    {
        PlayerPrefs.SetInt(CURRENCY_COUNT, Currency);
        PlayerPrefs.Save();
    }


    const string CURRENCY_COUNT = "CURRENCY_COUNT";


    static CurrencyMan _instance;

    /// <summary>
    /// Looked up in the scene on first access and then cached; it stays null if no CurrencyMan
    /// exists.
    /// </summary>
    public static CurrencyMan Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CurrencyMan>();
            }
            return _instance;
        }
    }
}
