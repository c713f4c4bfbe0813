/*
 * Covers the shop and menus: coin purchases through the purchasing stub and their persistence, the
 * printed level definitions, the spin reward panel, the GetPro exit animation, and DartsComputer's
 * checkout tables and section codes.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void CoinsStartAt1000AndOnlyAnApprovedPackAddsToThem()
    {
        Assert.Equal("1000", Text("Managers/Coins"));
        // Without ApproveNextPurchase the purchase fails and is only logged, leaving 1000 coins.
        Do("call Managers BuyCoins 0");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'currencypack1'", log.ToString());
        Assert.Equal(1000, CurrencyMan.Instance.Currency);

        // One approved purchase lets pack 1 through, adding 1200 coins that survive a restart.
        UnityPurchasing.ApproveNextPurchase();
        Do("call Managers BuyCoins 1");
        Assert.Equal("2200", Text("Managers/Coins"));
        Restart();
        Assert.Equal("2200", Text("Managers/Coins"));

        Do("call Managers RestorePurchases");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", log.ToString());
    }

    [Fact]
    public void LevelDefinitionsArePrintedWithinTheirRanges()
    {
        Do("call Managers Define2Or3 2", "call Managers DefineRandom2N3", "call Managers DefineRandom1N2");
        // Each printed line holds three single-digit dart counts and three keys; the three Define
        // calls print 70 lines between them.
        MatchCollection lines = Regex.Matches(log.ToString(), @"new LevelInfo\(new int\[\] \{ (\d),(\d),(\d) \}, new int\[\] \{ (\d+),(\d+),(\d+) \}\),");
        Assert.Equal(70, lines.Count);
        for (int i = 0; i < 70; i++)
        {
            int[] v = Enumerable.Range(1, 6).Select(g => int.Parse(lines[i].Groups[g].Value)).ToArray();
            Assert.Equal(3, v.Skip(3).Distinct().Count());
            for (int q = 0; q < 3; q++)
            {
                int darts = v[q], key = v[q + 3];
                Assert.Equal(i < 20 ? 2 : i < 50 ? (darts == 2 ? 2 : 3) : (darts == 2 ? 2 : 1), darts);
                // Keys run 1 to 40 for one dart, 2 to 110 for two and 60 to 170 for three, so a
                // three-dart key of 59 fails here.
                Assert.InRange(key, darts == 3 ? 60 : darts, darts == 1 ? 40 : darts == 2 ? 110 : 170);
                Assert.NotEmpty(Finishes(darts, key));
            }
        }
    }

    [Fact]
    public void TheSpinRewardShowsItsPanelOrItsRewardAlone()
    {
        Do("call Managers ShowScreen 4");
        PostSpin spin = Get<PostSpin>("UI/Shop/PostSpin");
        // A coin reward shows its text in Reward and keeps PostSpin hidden, while a surprise shows
        // its text on PostSpin; Reset hides both.
        spin.PlayEndAnim(GameSlyce.RewardType.Coins, "50 coins");
        Assert.Equal("50 coins", Text("UI/Shop/Reward/Text"));
        Assert.False(Active("UI/Shop/PostSpin"));
        spin.PlayEndAnim(GameSlyce.RewardType.Surprize, "A surprise!");
        Assert.Equal("A surprise!", Text("UI/Shop/PostSpin/Text"));
        spin.Reset();
        Assert.False(Active("UI/Shop/PostSpin") || Active("UI/Shop/Reward"));
    }

    [Fact]
    public void TheGetProPopupHidesWhenItsExitAnimationEnds()
    {
        Do("call UI/MainMenu/GetPro/Panel OnClickExit");
        // The popup stays active while its exit animation plays.
        Assert.True(Active("UI/MainMenu/GetPro"));
        Do("wait 1");
        Assert.False(Active("UI/MainMenu/GetPro"));
    }

    [Fact]
    public void FinishTablesHoldEveryCheckoutAndNothingElse()
    {
        DartsComputer dc = DartsComputer.Instance;
        // One dart checks out only on a double from 2 to 40 or on 50; two darts cover 3 to 110 and
        // three darts cover 4 to 170, less the listed scores.
        Assert.Equal(Enumerable.Range(1, 20).Select(n => 2 * n).Concat(new[] { 50 }).OrderBy(k => k), dc._1DartDict.Keys.OrderBy(k => k));
        Assert.Equal(Enumerable.Range(3, 108).Except(new[] { 99, 102, 103, 105, 106, 108, 109 }), dc._2DartsDict.Keys.OrderBy(k => k));
        Assert.Equal(Enumerable.Range(4, 167).Except(new[] { 159, 162, 163, 165, 166, 168, 169 }), dc._3DartsDict.Keys.OrderBy(k => k));
        // The smallest three-dart checkout, 4, is two single 1s and then double 1.
        Assert.Equal("1+1+D1", dc.GetValueAtKey(DartCategory.Three, 4).ToString());
        Assert.Equal(dc._3DartsDict.Count, dc.GetOuterCount(DartCategory.Three));
        Assert.Equal(dc._2DartsDict.Count, dc.GetOuterCount(DartCategory.One));
        // Codes follow the scored value: a double scoring 40 is D20, a triple scoring 57 is T19,
        // and a single keeps its number.
        Assert.Equal(new[] { "D20", "T19", "7", "SBull", "Bull" }, new[] {
            new Dart(DartType.Double, 40), new Dart(DartType.Triple, 57), new Dart(DartType.Single, 7),
            new Dart(DartType.SBull, 25), new Dart(DartType.Bull, 50) }.Select(DartsComputer.GetTypeCode));
    }
}
