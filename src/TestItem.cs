/*
 * One row of the results list. SetValue shows a test's date and time taken and keeps the data, so
 * a click can open the detail canvas for that test.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestItem : MonoBehaviour {
    public Text itemText;
    public Text timeText;
    private TestData _testData;
    public Button clickBtn;

    public void SetValue(TestData tData) {
        gameObject.SetActive(true);
        _testData = tData;
        itemText.text = tData.dateTime;
        timeText.text = string.Format("Time: {0}", tData.timeTaken);
    }


    private void Start() {
        clickBtn.onClick.AddListener(OnClickBtn);
    }

    public virtual void OnClickBtn() {
        SoundsMan.Instance.PlayClick();
        // The canvas activates itself inside SetValues, so this one call both shows and fills it.
        ResultsManager.Instance.tDetailCanvas.SetValues(_testData);
    }
}
