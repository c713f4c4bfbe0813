/*
 * Runs a six-step dart tutorial. Each step rotates the board object to a set angle and waits for a
 * shot on one of three listed numbers. While the component is enabled, DartObject.OnShot drives
 * HitDetected. A hit advances the index and loads the next step, while a miss resets the board and
 * repeats the prompt. After the last step the game-over panel shows, and OnClickStartGame restarts
 * from step zero. In joystick throw mode a swipe-up hint is briefly placed over the step's middle
 * number.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class TutorManager : MonoBehaviour {
    public BoardCanvas bCanvas;
    public Text infoText;
    public Transform tutObject;
    public GameObject gameOverPanel;
    public GameObject swipeUp;
    private Vector3 swipeUpPos;
    private TutorialTarget[] tutTarget;
    

    /// <summary>
    /// Each assignment shows the message and starts a coroutine that hides it again after one
    /// second.
    /// </summary>
    public string InfoText {
        set {
            infoText.gameObject.SetActive(true);
            infoText.text = value;
            StartCoroutine(WaitNHide());
        }
    }

    private int _currTutIndex = 0;
    
    /// <summary>
    /// rotPoint is the z angle in degrees for the step, and hitPoints are the numbers that count as
    /// a hit.
    /// </summary>
    public class TutorialTarget {
        public float rotPoint; public int[] hitPoints;
        public TutorialTarget() { }
        public TutorialTarget(float rot, int[] arr) {
            rotPoint = rot; hitPoints = arr;
        }
    }

    public void OnClickStartGame() {
        gameOverPanel.SetActive(false);
        _currTutIndex = 0;
        infoText.gameObject.SetActive(false);
        LoadNextTut();
    }

    private void OnEnable() {
        bCanvas.SetActive(true);
        // Shots are handled only while enabled; OnDisable removes the handler again.
        DartObject.OnShot += HitDetected;
        OnClickStartGame();
    }

    private void OnDisable() {
        DartObject.OnShot -= HitDetected;
        bCanvas.SetActive(false);
    }

    private void SwipeUp(bool state) {
        if (UIManager.Instance.ThrowMode != ThrowModeState.JOYSTICK) {
            swipeUp.SetActive(false);
            return;
        }
        if (_currTutIndex < tutTarget.Length) {
            // Places the hint over the single segment of the step's middle number, for example 20
            // in step 0, at the board canvas's last z.
            swipeUpPos = bCanvas.GetTargetPos(new Dart(DartType.Single, tutTarget[_currTutIndex].hitPoints[1]));
            swipeUpPos.z = BoardCanvas.lastZ;
            swipeUp.transform.position = swipeUpPos;
        }
        if (state)
            StartCoroutine(WaitNHideSwipeUp());
        else
            swipeUp.SetActive(false);
        
    }

    private IEnumerator WaitNHideSwipeUp() {
        swipeUp.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        swipeUp.SetActive(false);
    }

    public void HitDetected(DartType dT, int dNum) {
        // Once every target is hit, the end panel shows and further shots are ignored.
        if (_currTutIndex == tutTarget.Length)
            return;
        // Reduces double and triple scores to the segment number before matching; for example, a
        // triple scoring 60 gives 20.
        int targetPoint = dNum;
        if (dT == DartType.Double)
            targetPoint = dNum / 2;
        else if (dT == DartType.Triple)
            targetPoint = dNum / 3;

        

        bool success = false;
        for (int i = 0; i < tutTarget[_currTutIndex].hitPoints.Length; i++) {
            if (tutTarget[_currTutIndex].hitPoints[i] == targetPoint) {
                success = true;
                break;
            }
        }

        if (success) {
            SoundsMan.Instance.PlaySuccessFailure(true);
            // Advancing before LoadNextTut lets it detect the end, where the index equals the
            // number of steps.
            _currTutIndex++;
            InfoText = "Yes! Now Hit Next !";
            LoadNextTut();
        } else {
            SoundsMan.Instance.PlaySuccessFailure(false);
            InfoText = "No! Try Again.";
            bCanvas.Reset();
            SwipeUp(true);
        }
    }

    private IEnumerator WaitNHide() {
        yield return new WaitForSeconds(1.0f);
        infoText.gameObject.SetActive(false);
    }

    public void LoadNextTut() {
        if (_currTutIndex == tutTarget.Length) {
            SwipeUp(false);
            gameOverPanel.SetActive(true);
        } else {
            bCanvas.Reset();
            // Only the z angle comes from the step; x and y are reset to zero.
            tutObject.eulerAngles = new Vector3(0f, 0f, tutTarget[_currTutIndex].rotPoint);
            SwipeUp(true);
        }
    }

    private void Awake() {
            InitTut();
    }

    private void InitTut() {
        // Angles are in degrees, so -45f * 4 is -180 and -45f * 4.8f is -216.
        tutTarget = new TutorialTarget[6];

        tutTarget[0] = new TutorialTarget(0f, new int[] { 5, 20, 1 });
        tutTarget[1] = new TutorialTarget(-45f * 4, new int[] { 19, 3, 17 });
        tutTarget[2] = new TutorialTarget(-324f, new int[] { 9, 12, 5 });
        tutTarget[3] = new TutorialTarget(-126f, new int[] { 2, 15, 10 });
        tutTarget[4] = new TutorialTarget(-18f, new int[] { 20, 1, 8 });
        tutTarget[5] = new TutorialTarget(-45f * 4.8f, new int[] { 17, 7, 19 });
    }
}
