/*
 * Drives level mode through the scene: menu locks and stars read back from the save file, winning
 * and failing a level, board sliding, and the generator's title and slide rules. Restart reloads
 * the scene on the same data folder, so only what was saved survives it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    const string Over = "UI/InGame/LevelMode/GameOver";

    /// <summary>
    /// Levels are numbered from 1, twenty to a page, so level 20 is on Page1 and level 21 on Page2;
    /// a level counts as unlocked when its Text child is active.
    /// </summary>
    static bool Unlocked(int level)
    {
        return Active("UI/LevelMenu/Pages/Page" + ((level - 1) / 20 + 1) + "/Level" + level + "/Text");
    }

    static string Star(string path, int i)
    {
        return Get<UnityEngine.UI.Image>(path + "/Star" + i).sprite.name;
    }

    [Fact]
    public void LevelMenuShowsLocksAndStarsFromTheSaveFile()
    {
        Do("call Managers ShowScreen 1");
        Assert.Equal(150, Example.Find("UI/LevelMenu/Pages").transform.GetComponentsInChildren<Level>().Length);
        Assert.True(Unlocked(1));
        Assert.False(Unlocked(2));
        Assert.Equal("star-empty-small", Star("UI/LevelMenu/Pages/Page1/Level1", 1));
        Assert.True(File.Exists(Path.Combine(folder, "playerLevelData.dat")));

        // UnlockLevel takes a zero-based index and a star count: two stars plus nineteen single
        // stars give the XP of 21 below, and index 19 opens level 21 but not 22.
        for (int i = 0; i < 20; i++)
            LevelManager.Instance.UnlockLevel(i, i == 0 ? 2 : 1);
        Restart();
        Do("call Managers ShowScreen 1");
        Assert.Equal("star-won", Star("UI/LevelMenu/Pages/Page1/Level1", 2));
        Assert.Equal("star-empty-small", Star("UI/LevelMenu/Pages/Page1/Level1", 3));
        Assert.True(Unlocked(21));
        Assert.False(Unlocked(22));
        Assert.Equal("21", Text("Managers/XP"));
        Assert.Equal("You are Now Dork", Text("UI/LevelMenu/Achievement/Title"));
        Do("call UI/LevelMenu/Achievement SetActive false");
        Assert.False(Active("UI/LevelMenu/Achievement"));

        // Without the save file, a restart shows only level 1 unlocked.
        File.Delete(Path.Combine(folder, "playerLevelData.dat"));
        Restart();
        Do("call Managers ShowScreen 1");
        Assert.True(Unlocked(1));
        Assert.False(Unlocked(2));
    }

    [Fact]
    public void WinningALevelUnlocksTheNextAndReplayingAFailedOneStartsItAgain()
    {
        Do("call Managers ShowScreen 1", "click UI/LevelMenu/Pages/Page1/Level1");
        Assert.Equal("Level: 01", Text("UI/InGame/LevelMode/Level"));
        // Each answer shown is checked, then hit with the single dart of its one-dart finish.
        foreach (int key in LevelGenerator.levels[0].keys)
        {
            Assert.Equal(key.ToString(), Text("UI/InGame/_1DartMode/Answer"));
            Throw(Finishes(1, key)[0][0]);
        }
        Assert.Equal("CONGRATULATIONS", Text(Over + "/Title"));
        Assert.Equal("next", Get<UnityEngine.UI.Image>(Over + "/NextReplay").sprite.name);
        Assert.Equal("star-won", Star(Over, 3));
        Assert.True(Active(Over + "/ShareBtn"));
        Assert.Equal("3", Text("Managers/XP"));

        Do("call " + Over + " OnClickBtn false", "wait 1");
        Assert.True(Active("UI/LevelMenu"));
        Assert.True(Unlocked(2));
        Restart();
        Do("call Managers ShowScreen 1");
        Assert.True(Unlocked(2));

        // Waiting 31 without a throw lets level 2's timer run out, so the panel shows a failure
        // with no stars and no share button.
        Do("click UI/LevelMenu/Pages/Page1/Level2", "wait 31");
        Assert.Equal("TRY AGAIN", Text(Over + "/Title"));
        Assert.Equal("LEVEL FAILED", Text(Over + "/Desc"));
        Assert.Equal("replay", Get<UnityEngine.UI.Image>(Over + "/NextReplay").sprite.name);
        Assert.Equal("star-empty", Star(Over, 1));
        Assert.False(Active(Over + "/ShareBtn"));

        Do("call " + Over + " OnClickBtn false", "wait 1");
        Assert.False(Active(Over));
        // Replay restarts the same level at its first key with a fresh timer, one second gone.
        Assert.Equal(LevelGenerator.levels[1].keys[0].ToString(), Text("UI/InGame/_1DartMode/Answer"));
        Assert.Equal("00:29", Text("UI/InGame/LevelMode/Timer"));
    }

    [Fact]
    public void TheBoardSlidesOnlyWhereSlipEnabledSaysSo()
    {
        // The board's local x stays 0 on levels that do not slide and leaves 0 where they do.
        Transform board = Example.Find("Board/Sections").transform;
        Do("call Managers ShowScreen 5", "call UI/InGame LoadLevel 20", "wait 1");
        Assert.Equal(0f, board.localPosition.x);
        Do("call UI/InGame LoadLevel 60", "wait 1");
        Assert.NotEqual(0f, board.localPosition.x);
        Do("call UI/InGame LoadLevel 80", "wait 1");
        Assert.Equal(0f, board.localPosition.x);
        // At index 122 the board only moves after the first throw.
        Do("call UI/InGame LoadLevel 122", "wait 1");
        Assert.Equal(0f, board.localPosition.x);
        Throw(Finishes(3, LevelGenerator.levels[122].keys[0])[0][0]);
        Assert.NotEqual(0f, board.localPosition.x);
    }

    [Fact]
    public void WinningTheLastLevelCompletesTheGame()
    {
        Do("call Managers ShowScreen 1");
        // Index 149 is the last level, so levelsUnlocked becomes 151; leaving and reopening the
        // menu makes it show the completion title.
        LevelManager.Instance.UnlockLevel(149, 3);
        Assert.Equal(151, LevelManager.levelsUnlocked);
        Do("call Managers ShowScreen 0", "call Managers ShowScreen 1");
        Assert.StartsWith("You have completed", Text("UI/LevelMenu/Achievement/Title"));
    }

    [Fact]
    public void TitlesAndSlidingFollowTheLevelIndex()
    {
        Assert.Equal("Rookie", LevelGenerator.GetTitle(-5));
        Assert.Equal("Super Dork", LevelGenerator.GetTitle(45));
        Assert.Equal("Master", LevelGenerator.GetTitle(149));
        // Sliding is on for indices 60 to 79 and 120 to 149, and off just outside those bounds.
        Assert.Equal(new[] { false, true, true, false, false, true, true },
            new[] { 59, 60, 79, 80, 119, 120, 149 }.Select(LevelGenerator.SlipEnabled).ToArray());
    }
}
