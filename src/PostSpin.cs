/*
 * Shows the end of a spin. A Surprize reward writes its text to rewardTextFun and shows this
 * object; any other reward writes to rewardText and shows rewardObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class PostSpin : MonoBehaviour
{
    public Text rewardTextFun;
    public Text rewardText;
    public GameObject rewardObject;

    public void SetActive(bool state)
    {
        gameObject.SetActive(state);
    }
    public void Reset()
    {
        SetActive(false);
        rewardObject.SetActive(false);
    }
    public void PlayEndAnim(GameSlyce.RewardType r, string text)
    {
        if (r == GameSlyce.RewardType.Surprize)
        {
            rewardTextFun.text = text;
            SetActive(true);
        }
        else
        {
            rewardText.text = text;
            rewardObject.SetActive(true);
        }
    }
}
