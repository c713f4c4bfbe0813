/*
 * Tracks test progress and routes answer checks to either the 3D or the 2D mode object held by
 * GameManager, choosing by Is3D.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestMode : MonoBehaviour {
	public Text countText;
	public Timer timer;
	private int _currQ;
	public int CurrQ {
		get {
			return _currQ;
		}

		set {
			_currQ = value;
			// The total is fixed at 20. After OnEnable the label reads "-1/20" until CurrQ is set
			// again.
			countText.text = string.Format("{0}/{1}", _currQ, 20);
		}
	}

    [HideInInspector]
    private bool _is3D;
    public bool Is3D {
        get {
            return _is3D;
        }

        // Activates exactly one of the two mode objects, so IsCorrectAnswer and CheckAnswer go to
        // whichever one is active.
        set {
            _is3D = value;
            GameManager.Instance._3DMode.gameObject.SetActive(_is3D);
            GameManager.Instance._2DMode.gameObject.SetActive(!_is3D);
        }
    }

    [HideInInspector]
    public int currTurn;
	private void OnEnable(){
		CurrQ = -1;
	}

    public bool IsCorrectAnswer() {
        if (Is3D) {
            return GameManager.Instance._3DMode.CheckResult();
        } else {
            return GameManager.Instance._2DMode.CheckResult();
        }
    }

    public void CheckAnswer(int currQKey, Dart _dart) {
        if (Is3D) {
            GameManager.Instance._3DMode.CheckAnswer(currQKey, _dart);
        }
        else {
            GameManager.Instance._2DMode.CheckAnswer(currQKey, _dart);
        }
    }
}
