/*
 * Scene tests for question play: practice, the twenty-question test, saved test history and the
 * dart panels of levels. Tests throw finishes or misses for the current key with Throw, Miss and
 * Finishes. They then check the panel's CurrTurn, its texts and the sequence of success and
 * failure sounds. Test results are written to playerData.dat under folder and read back with
 * ResultsManager.Load. Some tests therefore delete or overwrite that file before checking what
 * Load returns.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void PracticeMovesOnAfterAFinishAndRepeatsAQuestionAfterAMiss()
    {
        Do("call Managers ShowScreen 5", "call UI/InGame StartRandomGame");
        bool three = Active("UI/InGame/_3DartMode");
        int darts = three ? 3 : 2;
        // The cast gives both branches the common type _1DartMode; darts and panel follow
        // whichever panel is active.
        _1DartMode panel = three ? (_1DartMode)Game._3DMode : Game._2DMode;
        int key = Game.currQKey;
        Assert.Equal(key.ToString(), panel.ansText.text);

        // The value returned by Miss serves as the number of success sounds played before the
        // finish; a miss must reset the turn and keep the same key.
        int before = Miss(darts, key);
        Assert.Equal("failure", Sounds.Last());
        Assert.Equal(0, panel.CurrTurn);
        Assert.Equal(key, Game.currQKey);

        // Every dart but the last advances CurrTurn and shows its code in the matching qObj slot;
        // each dart of the finish plays success, then the panel clears and shows the next key.
        string[] finish = Finishes(darts, key)[0];
        for (int i = 0; i < darts - 1; i++)
        {
            Throw(finish[i]);
            Assert.Equal(i + 1, panel.CurrTurn);
            Assert.Equal(finish[i], panel.qObj[i].txt.text);
        }
        Throw(finish[darts - 1]);
        Assert.Equal(before + darts, Sounds.Count(s => s == "success"));
        Assert.Equal(0, panel.CurrTurn);
        Assert.All(panel.qObj, q => Assert.Equal(string.Empty, q.txt.text));
        Assert.Equal(Game.currQKey.ToString(), panel.ansText.text);

        // The answer call gets the current mode as a flag and must open a hint whose text lists
        // the current key followed by "=".
        Do("call UI/InGame OnClickAnswer " + (three ? "true" : "false"));
        Assert.Contains(Game.currQKey + "=", Text("HintCanvas/Text"));
        Do("call HintCanvas SetActive false");
        Assert.False(Active("HintCanvas"));
    }

    [Fact]
    public void TwoDartHintListsEveryFinish()
    {
        UIManager.Instance.hintCanvas.SetValues(100, DartCategory.Two);
        // Each finish is one line ending in a newline; for example 100 = T20 (60) + D20 (40).
        Assert.Equal("100=T20+D20\n100=Bull+Bull\n", Text("HintCanvas/Text"));
        UIManager.Instance.hintCanvas.SetValues(170, DartCategory.Three);
        Assert.Equal("170=T20+T20+Bull\n", Text("HintCanvas/Text"));
    }

    [Fact]
    public void TestOfTwentyQuestionsIsSavedAndShownFirst()
    {
        Do("call Managers ShowScreen 5", "call UI/InGame StartTestMode");
        Assert.Equal("0/20", Text("UI/InGame/TestMode/Count"));
        TestMode test = Game.testModeObj;
        for (int q = 0; q < 20; q++)
        {
            int darts = test.Is3D ? 3 : 2;
            int key = Game.currQKey;
            // Only the first question is missed, so 19 of 20 are saved as correct and detail 0 as
            // wrong; the saved time must equal the timer and the new result appears in Row1.
            if (q == 0)
                Miss(darts, key);
            else
                foreach (string code in Finishes(darts, key)[0])
                    Throw(code);
        }

        Assert.True(Active("UI/TestResult"));
        TestData saved = Get<ResultsManager>("UI/TestResult").Load()[0];
        Assert.Equal(19, saved.correctCount);
        Assert.False(saved.detail[0].isCorrect);
        Assert.NotEqual("00:00", saved.timeTaken);
        Assert.Equal(Text("UI/InGame/TestMode/Timer"), saved.timeTaken);
        Assert.Equal(saved.dateTime, Text("UI/TestResult/List/Row1/Date"));
        Assert.Equal("Time: " + saved.timeTaken, Text("UI/TestResult/List/Row1/Time"));
    }

    [Fact]
    public void TestHistoryShowsDetailsHintsAndStats()
    {
        Do("call Managers ShowScreen 2", "wait 0.1");
        // Twenty stored rows, each with time 00:00, are expected before any result is added.
        Assert.Equal(20, Enumerable.Range(1, 20).Count(i => Text("UI/TestResult/List/Row" + i + "/Time") == "Time: 00:00"));

        // Keys run from 100 to 119 with the first fifteen correct, so Detail20 shows 119 and
        // Detail1 opens the hints for 100.
        TestDetail[] details = Enumerable.Range(0, 20).Select(i => new TestDetail(100 + i, DartCategory.Two, i < 15)).ToArray();
        Example.Find("UI/TestResult").SendMessage("ShowResults", new TestData("today", "01:02", details, 15));
        Do("click UI/TestResult/List/Row1", "wait 0.1");
        Assert.Equal("today", Text("UI/TestResult/TestDetailCanvas/Title"));
        Assert.Equal("119", Text("UI/TestResult/TestDetailCanvas/List/Detail20/Key"));
        Do("click UI/TestResult/TestDetailCanvas/List/Detail1");
        Assert.Equal("100=T20+D20\n100=Bull+Bull\n", Text("HintCanvas/Text"));
        // Clicking Detail1 after opening Row2 must leave the hint hidden.
        Do("call HintCanvas SetActive false", "click UI/TestResult/List/Row2", "click UI/TestResult/TestDetailCanvas/List/Detail1");
        Assert.False(Active("HintCanvas"));

        Do("call UI/TestResult ShowStats");
        // The expected text fits twenty kept tests holding fifteen correct answers in total: 15 /
        // 20 = 0.75, shown as 0.8, with 15 as the best.
        Assert.Equal("Tests: 20\nAverage: 0.8/20\nBest: 15/20", Text("UI/TestResult/StatsCanvas/Text"));
    }

    [Fact]
    public void ResultsKeepTheTwentyNewestFirst()
    {
        Do("call Managers ShowScreen 2");
        // Deleting the save and restarting makes the history start empty.
        File.Delete(Path.Combine(folder, "playerData.dat"));
        Restart();
        Do("call Managers ShowScreen 2");
        ResultsManager results = Get<ResultsManager>("UI/TestResult");
        // Twenty-one results are saved; Load keeps the twenty newest with the latest first, so
        // test0 is dropped and test1 comes last.
        for (int i = 0; i < 21; i++)
            results.ShowResults(new TestData("test" + i, "00:01", new TestDetail[20], i));
        TestData[] saved = results.Load();
        Assert.Equal(20, saved.Length);
        Assert.Equal("test20", saved[0].dateTime);
        Assert.Equal("test1", saved[19].dateTime);
    }

    [Fact]
    public void SaveFilesRefuseAForeignType()
    {
        Do("call Managers ShowScreen 2");
        // A file holding a serialized ArrayList must make Load throw SerializationException rather
        // than return data.
        using (FileStream f = File.Open(Path.Combine(folder, "playerData.dat"), FileMode.Create))
            new BinaryFormatter().Serialize(f, new System.Collections.ArrayList());
        Assert.Throws<System.Runtime.Serialization.SerializationException>(() => Get<ResultsManager>("UI/TestResult").Load());
    }

    /// <summary>
    /// Question q of the level is missed at dart q (or the last one): darts before it are right.
    /// </summary>
    [Theory]
    [InlineData(0, 1)]
    [InlineData(20, 2)]
    [InlineData(80, 3)]
    public void EachPanelJudgesEveryDartOfAQuestion(int level, int darts)
    {
        Do("call Managers ShowScreen 5", "call UI/InGame LoadLevel " + level);
        LevelMode mode = Game.levelModeObj;
        // Picks the panel that matches the dart count of the level under test.
        _1DartMode panel = darts == 1 ? mode._1dartMode : darts == 2 ? mode._2dartMode : mode._3dartMode;
        for (int q = 0; q < 3; q++)
        {
            int key = LevelGenerator.levels[level].keys[q];
            Assert.Equal(key.ToString(), panel.ansText.text);
            // With 2 darts the three questions get 0, 1 and 1 right darts before the wrong one;
            // with 3 darts they get 0, 1 and 2.
            string[] right = Finishes(darts, key)[0].Take(Math.Min(q, darts - 1)).ToArray();
            foreach (string code in right)
                Throw(code);
            Assert.Equal(right.Length, panel.CurrTurn);
            Throw(Wrong(darts, key, right));
            Assert.Equal("failure", Sounds.Last());
        }
        // Each right dart plays success, so the expected total is 0 for one dart, 2 for two and 3
        // for three; three misses end the level with TRY AGAIN.
        Assert.Equal(Enumerable.Range(0, 3).Sum(q => Math.Min(q, darts - 1)), Sounds.Count(s => s == "success"));
        Assert.Equal("TRY AGAIN", Text("UI/InGame/LevelMode/GameOver/Title"));

        // After Reset the first key's finish is fed straight to CheckAnswer using each section's
        // type and value; CheckResult must stay false until the last dart is given.
        panel.Reset();
        int first = LevelGenerator.levels[level].keys[0];
        foreach (string code in Finishes(darts, first)[0])
        {
            Assert.False(panel.CheckResult());
            DartChunk chunk = Get<DartChunk>("Board/Sections/" + code);
            panel.CheckAnswer(first, new Dart(chunk.dType, chunk.dNum));
        }
        Assert.True(panel.CheckResult());
    }
}
