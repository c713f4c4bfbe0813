/*
 * Plays sound effects through one AudioSource: a success or failure clip picked by a flag, or the
 * click clip. Other scripts reach it through Instance, which is found once and then cached.
 */
using UnityEngine;

public class SoundsMan : MonoBehaviour
{
    public AudioSource source;
    public AudioClip successClip;
    public AudioClip failureClip;
    public AudioClip clickClip;

    public void PlaySuccessFailure(bool success)
    {
        source.PlayOneShot(success ? successClip : failureClip);
    }

    public void PlayClick()
    {
        source.PlayOneShot(clickClip);
    }

    static SoundsMan _instance;

    public static SoundsMan Instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType<SoundsMan>();
            return _instance;
        }
    }
}
