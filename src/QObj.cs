/*
 * Forwards a turn's result to GameManager: false from AnimEndWrong, true from AnimEndCorrect.
 */
using UnityEngine;
using UnityEngine.UI;

public class QObj : MonoBehaviour
{
    public Text txt;
    public Animator _anim;

    public void AnimEndWrong()
    {
        GameManager.Instance.TurnComplete(false);
    }

    public void AnimEndCorrect()
    {
        GameManager.Instance.TurnComplete(true);
    }
}
