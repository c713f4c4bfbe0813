/*
 * Scene tests for throwing darts at the board, the tutorial, camera pinch and dart rotation,
 * driven by string commands passed to Do and checked through scene lookups. Play sets the throw
 * mode, shows screen 5, loads level 0 and subscribes Record to the static DartObject.OnShot event.
 * Record stores the type code of each reported shot in shots. Each test that calls Play removes
 * the handler again before its final assertion. Other tests check section naming, how the tutorial
 * turns the board between targets and that the chosen throw mode survives a restart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : SceneTest
{
    /// <summary>
    /// Type codes of the reported shots, in order; xUnit builds a new instance for each test, so
    /// the list starts empty every time.
    /// </summary>
    readonly List<string> shots = new List<string>();

    void Record(DartType type, int value)
    {
        // Converts the reported type and value into the same code used to name board sections, so
        // assertions can compare against names such as D20.
        shots.Add(DartsComputer.GetTypeCode(new Dart(type, value)));
    }

    /// <summary>
    /// The first level, whose board stays still, with the shots that the dart reports.
    /// </summary>
    void Play(int throwMode)
    {
        Do("call Managers SetThrowMode " + throwMode, "call Managers ShowScreen 5", "call UI/InGame LoadLevel 0");
        // OnShot is static, so the handler would outlive the test and keep feeding this instance
        // unless each test removes it.
        DartObject.OnShot += Record;
    }

    /// <summary>
    /// The same drag from T20 to D20 lands on its end point in mode 0 and on its start point in
    /// mode 2.
    /// </summary>
    [Theory]
    [InlineData(0, "drag T20 D20", "D20")]
    [InlineData(2, "drag T20 D20", "T20")]
    public void ADartHitsTheSectionItIsThrownAt(int throwMode, string command, string hit)
    {
        Play(throwMode);
        Do(command);
        DartObject.OnShot -= Record;
        Assert.Equal(new[] { hit }, shots);
    }

    [Fact]
    public void TheTargetCircleThrowsWithinItsScatter()
    {
        Play(1);
        Do("drag T20 D5");
        DartObject.OnShot -= Record;
        // The dart may land anywhere near D5, so the check accepts any section whose code matches
        // the shot and whose hit position lies within 0.7 units of D5's position.
        Vector3 aim = Example.Find("Board/Sections/D5").transform.position;
        Assert.Single(shots);
        Assert.Contains(Example.Find("Board/Sections").transform.GetComponentsInChildren<DartChunk>(),
            c => DartsComputer.GetTypeCode(new Dart(c.dType, c.dNum)) == shots[0] && Vector2.Distance(c.hitPos, aim) < 0.7f);
    }

    [Fact]
    public void OnlyTheFirstThrowCountsUntilTheDartIsReset()
    {
        Play(2);
        // The second tap comes before the dart is reset, so only 5 is recorded; after waiting a
        // second the same tap counts.
        Do("tap 5", "tap D20");
        Assert.Equal(new[] { "5" }, shots);
        Do("wait 1", "tap D20");
        DartObject.OnShot -= Record;
        Assert.Equal(new[] { "5", "D20" }, shots);
    }

    [Fact]
    public void NoThrowCountsAfterAGameIsOverUntilAScreenStartsOne()
    {
        Play(0);
        // Ending the game directly blocks throws; showing screen 5 again starts a new game, after
        // which the next tap counts.
        Get<BoardCanvas>("Board").GameIsOver();
        Do("tap D20");
        Assert.Empty(shots);
        Do("call Managers ShowScreen 5", "tap D20");
        DartObject.OnShot -= Record;
        Assert.Equal(new[] { "D20" }, shots);
    }

    [Fact]
    public void TheChosenThrowModeIsKept()
    {
        Do("call Managers SetThrowMode 2");
        Restart();
        Assert.Equal(2, UIManager.Instance.ThrowMode);
        Assert.True(Active("UI/MainMenu/ThrowModes/Press/On"));
        Assert.False(Active("UI/MainMenu/ThrowModes/Drag/On"));
    }

    [Fact]
    public void SectionsAreNamedByTheirCode()
    {
        Do("call Managers ShowScreen 3", "wait 0.1");
        DartChunk[] chunks = Example.Find("Board/Sections").transform.GetComponentsInChildren<DartChunk>();
        // All 82 sections must be named by their code; T19 holds 57 = 3 × 19, so dNum is the
        // scored value rather than the segment number.
        Assert.Equal(82, chunks.Length);
        Assert.All(chunks, c => Assert.Equal(c.name, DartsComputer.GetTypeCode(new Dart(c.dType, c.dNum))));
        DartChunk bull = Get<DartChunk>("Board/Sections/SBull");
        Assert.Equal(new object[] { DartType.SBull, 25 }, new object[] { bull.dType, bull.dNum });
        Assert.Equal(57, Get<DartChunk>("Board/Sections/T19").dNum);
    }

    [Fact]
    public void TutorialLeadsThroughSixTargetsOnTheTurnedBoard()
    {
        Do("call Managers ShowScreen 3", "tap 3");
        Assert.Equal("No! Try Again.", Text("UI/Tutorial/Info"));
        Assert.True(Active("Board/SwipeUp"));
        // Target i is hit by tapping middles[i] while the sections are turned to turns[i] degrees,
        // checked to two decimals; the earlier wrong tap on 3 leaves the first target still at 0
        // degrees.
        int[] middles = { 20, 3, 12, 15, 1, 7 };
        float[] turns = { 0, 180, 36, 234, 342, 144 };
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(turns[i], Example.Find("Board/Sections").transform.eulerAngles.z, 2);
            Assert.False(Active("UI/Tutorial/EndPanel"));
            Do("tap " + middles[i]);
        }
        Assert.Equal("Yes! Now Hit Next !", Text("UI/Tutorial/Info"));
        Assert.True(Active("UI/Tutorial/EndPanel"));
        // A hit after the end changes nothing: the panel stays shown and the success count remains
        // six, one for each target.
        Get<TutorManager>("UI/Tutorial").HitDetected(DartType.Single, 7);
        Assert.True(Active("UI/Tutorial/EndPanel"));
        Assert.Equal(6, Sounds.Count(s => s == "success"));
    }

    [Fact]
    public void APressThrowIsNotThrownAgainOnRelease()
    {
        Do("call Managers SetThrowMode 2", "call Managers ShowScreen 3", "tap 20");
        // Exactly one success and a turn of 180 degrees, the second target's angle, show that the
        // press was counted only once.
        Assert.Equal(new[] { "success" }, Sounds);
        Assert.Equal(180f, Example.Find("Board/Sections").transform.eulerAngles.z, 2);
    }

    [Fact]
    public void PinchingZoomsTheCameraWithinItsBounds()
    {
        Do("pinch 200 198");
        // The small pinch gives size 4 to three decimals; the wide one stops exactly at the lower
        // bound of 1.
        Assert.Equal(4f, Camera.main.orthographicSize, 3);
        Do("pinch 100 300");
        Assert.Equal(1f, Camera.main.orthographicSize);
    }

    [Fact]
    public void TheDartTurnsToItsFlightBetweenCollisions()
    {
        Do("call Managers ShowScreen 3");
        GameObject dart = Example.Find("Board/Dart");
        dart.GetComponent<Rigidbody>().velocity = new Vector3(0, 1, 1);
        Do("wait 0.1");
        // Before any collision exit the moving dart keeps its identity rotation; after an exit its
        // forward axis follows the velocity (0,1,1), and after an enter a new velocity no longer
        // turns it.
        Assert.Equal(Quaternion.identity.eulerAngles, dart.transform.rotation.eulerAngles);
        dart.SendMessage("OnCollisionExit", new Collision());
        Do("wait 0.1");
        Assert.True(Vector3.Distance(dart.transform.rotation * Vector3.forward, new Vector3(0, 1, 1).normalized) < 0.001f);
        dart.SendMessage("OnCollisionEnter", new Collision());
        dart.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
        Do("wait 0.1");
        Assert.True(Vector3.Distance(dart.transform.rotation * Vector3.forward, new Vector3(0, 1, 1).normalized) < 0.001f);
    }
}
