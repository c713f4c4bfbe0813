/*
 * Shows one stored test: its date as the title and its first 20 detail entries, passed to the rows
 * found under parentList at Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestDetailCanvas : MonoBehaviour {
    public Text titleText;
    public Transform parentList;
    [HideInInspector]
    public TestItemDetail[] testDetail;

    private void Awake() {
        testDetail = parentList.GetComponentsInChildren<TestItemDetail>();
    }

    public void SetValues(TestData tData) {
        gameObject.SetActive(true);
        titleText.text = tData.dateTime;
        // This needs at least 20 rows and 20 detail entries.
        for (int i = 0; i < 20; i++) {
            testDetail[i].SetValues(tData.detail[i]);
        }
    }
}
