/*
 * Serializable per-level progress: an unlock flag and the count of stars won.
 */
using UnityEngine;


[System.Serializable]
public class LevelData
{

    public bool isUnlock;
    public int starWon;

    public LevelData()
    {

    }

    public LevelData(bool unlock = false, int star = 0)
    {
        isUnlock = unlock;
        starWon = star;
    }
}
