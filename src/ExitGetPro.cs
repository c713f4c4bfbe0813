/*
 * Exit click fires the "out" trigger on _anim; HideObject deactivates the parent, DisablePopup
 * only this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitGetPro : MonoBehaviour
{
	public Animator _anim;
	
	public void OnClickExit()
	{
		_anim.SetTrigger("out");
	}
	public void HideObject()
	{
		transform.parent.gameObject.SetActive(false);
	}
	 public void DisablePopup()
    {
        gameObject.SetActive(false);
    }
}
