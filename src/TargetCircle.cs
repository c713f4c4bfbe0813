using UnityEngine;

/// <summary>
/// Aim of throw mode 1: while active it follows the pointer on the board plane.
/// </summary>
public class TargetCircle : MonoBehaviour
{
    void OnEnable()
    {
        Follow();
    }

    void Update()
    {
        Follow();
    }

    void Follow()
    {
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, BoardCanvas.lastZ));
    }
}
