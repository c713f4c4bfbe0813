/*
 * Drives one level button: it shows the number or a lock, three star sprites, and loads its level
 * on click only when unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {
    int levelID;

    public Text levelText;
    public Button btn;
    bool _unlock;

    public Image lockImg;
    public Image[] starImg;

    public bool isUnlocked {
        get {
            return _unlock;
        }
        set {
            _unlock = value;
            levelText.gameObject.SetActive(_unlock);
            lockImg.gameObject.SetActive(! _unlock);
        }
    }



    void Awake() {
        btn.onClick.AddListener (OnClickLevel);
    }

    /// <summary>
    /// Refreshes lock and stars while keeping the levelID set earlier.
    /// </summary>
    public void SetValue(LevelData ld) {
        isUnlocked = ld.isUnlock;
        SetStars(ld.starWon);
    }

    public void SetValue(LevelData ld, int id) {
        levelID = id;
        // levelID is zero-based, so level 0 shows as "1".
        levelText.text = (levelID+1).ToString();
        isUnlocked = ld.isUnlock;
        SetStars(ld.starWon);
    }

    void SetStars(int won) {
        for (int i = 0; i < 3; i++) {
            // Empty stars use starSp index 2 here, while GameOver uses index 0.
            starImg[i].sprite = UIManager.Instance.starSp[ i < won ? 1 : 2];
        }
    }

    void OnClickLevel() {
        if (isUnlocked) {
            LevelManager.Instance.LoadLevel(levelID);
        }
    }
}
