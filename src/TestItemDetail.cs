/*
 * One entry in a test's detail list, labelled with its key. A click plays a sound and, for a
 * nonzero key, opens the hint canvas with that key and its category.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestItemDetail : MonoBehaviour {
    public Image statusImg;
    public Text itemText;
    public Button clickBtn;
    private TestDetail tDat;

    private void Start() {
        clickBtn.onClick.AddListener(OnClickBtn);
    }

    public void SetValues(TestDetail tData) {
        tDat = tData;
        itemText.text = tDat.key.ToString();
    }

    public void OnClickBtn() {
        SoundsMan.Instance.PlayClick();
        if (tDat.key != 0) {
            UIManager.Instance.hintCanvas.SetValues(tDat.key, tDat._cat);
        }
    }
}
