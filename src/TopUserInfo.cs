using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's XP, the stars won over all levels.
/// </summary>
public class TopUserInfo : MonoBehaviour
{
    public Text xpText;
    int _xpWon;

    public int XpWon
    {
        get { return _xpWon; }
        set
        {
            _xpWon = value;
            xpText.text = _xpWon.ToString();
        }
    }

    static TopUserInfo _instance;

    public static TopUserInfo Instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType<TopUserInfo>();
            return _instance;
        }
    }
}
