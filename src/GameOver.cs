/*
 * Drives the end-of-level panel. LevelComplete sets the texts, button sprite and stars from the
 * star count and records progress. A button stores the exit choice and plays the "out" animation.
 * PanelExited then goes to the level menu or restarts the failed level.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
    public Text titleText;
    public Text descText;

    public Image nextRelayImg;

    public Image[] starImg;

    public Animator _anim;

    public Sprite[] nextReplaySp;

    const string CONG = "CONGRATULATIONS";
    const string FAILED = "TRY AGAIN";
    const string LEVEL_COMPLETE = "LEVEL COMPLETE" , LEVEL_FAILED = "LEVEL FAILED";
    const string NEXT = "NEXT" , REPLAY = "REPLAY";

    public void LevelComplete(int star = 0) {
        
        gameObject.SetActive(true);
        // Sharing is offered only for 2 or 3 stars.
        GS.FBManager.Instance.EnableShareBtn = star >= 2;
        
        if (star >= 1) {
            titleText.text = CONG;
            descText.text = LEVEL_COMPLETE;
            nextRelayImg.sprite = nextReplaySp[0];
            // Zero stars count as failure and unlock nothing.
            LevelManager.Instance.UnlockLevel(GameManager.Instance.levelModeObj.CurrLevel, star);
        }
        else {
            titleText.text = FAILED;
            descText.text = LEVEL_FAILED;
            nextRelayImg.sprite = nextReplaySp[1];
        }
        
        for (int i = 0; i < 3; i++) {
            // Star i is filled when i < star. For example, star = 2 fills stars 0 and 1 and leaves
            // star 2 at sprite 0.
            starImg[i].sprite = UIManager.Instance.starSp[ i < star ? 1 : 0];
        }
    }

    bool exit;
    public void OnClickBtn(bool x) {
        exit = x;
        _anim.Play("out");
    }

    public void PanelExited() {
        if (exit) UIManager.Instance.ShowScreen(UIManager.Screens.LevelMenu);
        else {
            // The title text doubles as state: only the FAILED title leads to a replay.
            if (titleText.text == FAILED) {
                UIManager.Instance.ShowScreen(UIManager.Screens.InGame);
                GameManager.Instance.levelModeObj.StartLevelMode( GameManager.Instance.levelModeObj.CurrLevel );
            }
            else
                UIManager.Instance.ShowScreen(UIManager.Screens.LevelMenu);
        }
    }
}
