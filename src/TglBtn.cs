/*
 * Shows onObj and hides offObj for true, and the reverse for false.
 */
using UnityEngine;

public class TglBtn : MonoBehaviour {
    public GameObject onObj;
    public GameObject offObj;
    public void SetState(bool state) {
        onObj.SetActive(state);
        offObj.SetActive(!state);
    }
}
