/*
 * Lets other code show or hide this GameObject with one call.
 */
using UnityEngine;

public class DD : MonoBehaviour
{
    public void SetActive(bool state)
    {
        gameObject.SetActive(state);
    }
}
