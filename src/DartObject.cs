using System;
using UnityEngine;

/// <summary>
/// The dart. A throw lands it on the board plane, and the board section nearest to where it lands
/// is the one hit. Only the first throw after Reset counts.
/// </summary>
public class DartObject : MonoBehaviour
{
    public static event Action<DartType, int> OnShot;

    public Rigidbody rb;
    public Transform dartBoardParent;
    public Vector3 startPos = new Vector3(0f, -2f, BoardCanvas.DefDragZ);

    bool thrown;

    public void SimulateThrow(Vector3 target, bool flag)
    {
        if (!thrown)
            Land(target);
    }

    /// <summary>
    /// Throws straight ahead of where the dart is.
    /// </summary>
    public void Fire(bool flag, Vector3 force)
    {
        if (!thrown)
            Land(rb.position);
    }

    void Land(Vector3 point)
    {
        thrown = true;
        point.z = BoardCanvas.lastZ;
        rb.velocity = Vector3.zero;
        rb.position = point;

        DartChunk hit = null;
        foreach (DartChunk dc in dartBoardParent.GetComponentsInChildren<DartChunk>())
        {
            if (hit == null || Vector2.Distance(dc.hitPos, point) < Vector2.Distance(hit.hitPos, point))
                hit = dc;
        }
        if (hit != null && OnShot != null)
            OnShot(hit.dType, hit.dNum);
    }

    public void Reset()
    {
        thrown = false;
        rb.velocity = Vector3.zero;
        rb.position = startPos;
        transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Throws stop counting until a screen starts a game again.
    /// </summary>
    public void GameIsOver()
    {
        BoardCanvas.gameStarted = false;
    }
}
