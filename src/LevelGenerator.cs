/*
 * Holds a fixed table of levels and two lookups keyed by a level index, all static, so the table
 * is built once when the class is first used. Each LevelInfo entry lists one dart mode and one
 * target number for each of its three questions. LevelMode reads levels[CurrLevel].modes[q] and
 * keys[q] for q from 0 to 2 to choose the dart panel and the number to show. GetTitle turns an
 * index into a rank name in bands of 20. SlipEnabled marks the index ranges where LevelMode calls
 * LevelSlip on the two-dart and three-dart panels.
 */
using UnityEngine;

/// <summary>
/// One level stored as parallel per-question arrays: modes[i] and keys[i] belong to the same
/// question i, so the two arrays need the same length, and LevelMode reads indexes 0, 1 and 2 of
/// each.
/// </summary>
public class LevelInfo
{
    /// <summary>
    /// Every entry in levels leaves this argument out, so each holds the constructor default of 10.
    /// </summary>
    public float timeAllowed;
    /// <summary>
    /// Target numbers, one per question; LevelMode copies keys[q] into currQKey, shows it as the
    /// panel's answer text and passes it to that panel's CheckAnswer.
    /// </summary>
    public int[] keys;
    /// <summary>
    /// Dart count per question, 1, 2 or 3; LevelMode assigns it to CurrMode, which activates only
    /// the matching panel, so any other value leaves all three panels hidden.
    /// </summary>
    public int[] modes;

    /// <summary>
    /// The modes array comes first and the keys second, the reverse of the field order, so swapping
    /// the arguments would show mode numbers as targets; both arrays are kept by reference.
    /// </summary>
    public LevelInfo(int[] m, int[] k, float tm = 10)
    {
        this.keys = k;
        this.modes = m;
        this.timeAllowed = tm;
    }
}

public class LevelGenerator
{
    /// <summary>
    /// Seven rank names, lowest first, indexed by GetTitle; its clamp bound of 6 assumes exactly
    /// seven names, so adding or removing one means changing that bound.
    /// </summary>
    public static string[] titles = { "Rookie", "Dork", "Super Dork", "Geek", "Super Geek", "Genius", "Master" };
    /// <summary>
    /// Holds 150 entries indexed from 0, while the trailing markers count from 1, matching the
    /// "Level: NN" text LevelMode shows as index plus one, so marker 21 is levels[20]. Markers 1 to
    /// 20 use only one-dart questions, 21 to 40 and 61 to 80 only two-dart, and 81 to 120 only
    /// three-dart. Markers 41 to 60 mix one and two darts, and 121 to 150 mix two and three. Every
    /// entry has exactly three modes and three keys, and the level index must stay below 150
    /// because LevelMode indexes this array directly.
    /// </summary>
    public static LevelInfo[] levels = {
        new LevelInfo(new int[]{1, 1, 1}, new int[]{40, 38, 32}), //1
        new LevelInfo(new int[]{1, 1, 1}, new int[]{20, 16, 14}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{18, 30, 50}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{6, 22, 12}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{8, 24, 2}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{36, 4, 26}), //6
        new LevelInfo(new int[]{1, 1, 1}, new int[]{34, 28, 10}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{50, 30, 22}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{14, 2, 38}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{24, 22, 18}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{4, 6, 14}), //11
        new LevelInfo(new int[]{1, 1, 1}, new int[]{34, 28, 16}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{18, 30, 50}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{6, 8, 12}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{32, 20, 38}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{36, 24, 26}), //16
        new LevelInfo(new int[]{1, 1, 1}, new int[]{34, 28, 10}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{50, 8, 16}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{14, 32, 38}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{12, 22, 18}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{66, 72, 51}), //21
        new LevelInfo(new int[]{2, 2, 2}, new int[]{41, 33, 42}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{54, 65, 49}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{21, 94, 11}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{92, 42, 35}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{43, 33, 86}), //26
        new LevelInfo(new int[]{2, 2, 2}, new int[]{65, 80, 19}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{75, 49, 104}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{81, 47, 39}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{58, 72, 97}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{37, 83, 95}), //31
        new LevelInfo(new int[]{2, 2, 2}, new int[]{58, 15, 66}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{93, 71, 87}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{47, 51, 19}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{97, 25, 76}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{101, 48, 51}), //36
        new LevelInfo(new int[]{2, 2, 2}, new int[]{57, 27, 56}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{3, 35, 78}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{81, 79, 87}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{77, 93, 85}),
        new LevelInfo(new int[]{2, 1, 1}, new int[]{15, 24, 26}), //41
        new LevelInfo(new int[]{2, 1, 2}, new int[]{59, 22, 57}),
        new LevelInfo(new int[]{2, 2, 1}, new int[]{84, 35, 30}),
        new LevelInfo(new int[]{1, 1, 1}, new int[]{16, 38, 40}),
        new LevelInfo(new int[]{1, 2, 2}, new int[]{40, 27, 13}),
        new LevelInfo(new int[]{2, 2, 1}, new int[]{57, 92, 40}), //46
        new LevelInfo(new int[]{2, 1, 1}, new int[]{54, 14, 2}),
        new LevelInfo(new int[]{1, 2, 1}, new int[]{36, 68, 38}),
        new LevelInfo(new int[]{1, 2, 1}, new int[]{32, 19, 10}),
        new LevelInfo(new int[]{1, 1, 2}, new int[]{24, 10, 51}),
        new LevelInfo(new int[]{2, 1, 2}, new int[]{52, 16, 65}), //51
        new LevelInfo(new int[]{1, 2, 2}, new int[]{16, 91, 73}),
        new LevelInfo(new int[]{1, 2, 1}, new int[]{6, 57, 34}),
        new LevelInfo(new int[]{1, 1, 2}, new int[]{26, 30, 31}),
        new LevelInfo(new int[]{1, 2, 1}, new int[]{36, 69, 20}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{23, 64, 21}), //56
        new LevelInfo(new int[]{2, 1, 2}, new int[]{43, 22, 14}),
        new LevelInfo(new int[]{1, 2, 2}, new int[]{38, 47, 81}),
        new LevelInfo(new int[]{1, 1, 2}, new int[]{2, 36, 94}),
        new LevelInfo(new int[]{2, 2, 1}, new int[]{17, 21, 16}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{46, 69, 62}), //61
        new LevelInfo(new int[]{2, 2, 2}, new int[]{35, 5, 68}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{7, 75, 69}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{75, 15, 39}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{94, 53, 22}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{39, 107, 89}), //66
        new LevelInfo(new int[]{2, 2, 2}, new int[]{66, 19, 100}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{55, 16, 52}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{87, 55, 84}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{78, 71, 33}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{41, 11, 37}), //71
        new LevelInfo(new int[]{2, 2, 2}, new int[]{96, 97, 23}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{27, 7, 91}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{80, 90, 70}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{27, 98, 35}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{42, 87, 79}), //76
        new LevelInfo(new int[]{2, 2, 2}, new int[]{82, 91, 90}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{79, 110, 5}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{57, 45, 78}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{62, 25, 39}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{118, 120, 105}), // 81
        new LevelInfo(new int[]{3, 3, 3}, new int[]{139, 150, 123}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{161, 130, 111}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{117, 153, 145}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{140, 135, 149}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{133, 115, 167}), // 86
        new LevelInfo(new int[]{3, 3, 3}, new int[]{102, 143, 131}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{154, 110, 148}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{115, 141, 111}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{109, 151, 99}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{142, 122, 147}), // 91
        new LevelInfo(new int[]{3, 3, 3}, new int[]{133, 119, 153}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{101, 157, 164}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{141, 126, 145}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{114, 122, 149}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{121, 104, 151}), // 96
        new LevelInfo(new int[]{3, 3, 3}, new int[]{140, 155, 103}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{105, 127, 117}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{158, 114, 147}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{135, 127, 137}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{164, 108, 152}), // 101
        new LevelInfo(new int[]{3, 3, 3}, new int[]{143, 113, 119}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{151, 124, 133}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{106, 119, 141}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{148, 153, 122}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{101, 118, 142}), //106
        new LevelInfo(new int[]{3, 3, 3}, new int[]{109, 145, 104}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{137, 126, 130}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{124, 140, 133}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{104, 125, 121}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{99, 112, 126}), // 111
        new LevelInfo(new int[]{3, 3, 3}, new int[]{135, 155, 113}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{155, 106, 114}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{121, 105, 110}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{146, 109, 107}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{137, 146, 127}), // 116
        new LevelInfo(new int[]{3, 3, 3}, new int[]{121, 139, 111}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{135, 118, 140}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{139, 155, 148}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{112, 149, 121}),
        new LevelInfo(new int[]{2, 2, 3}, new int[]{107, 5, 115}), //121
        new LevelInfo(new int[]{3, 3, 2}, new int[]{137, 119, 87}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{153, 120, 143}),
        new LevelInfo(new int[]{2, 3, 3}, new int[]{35, 116, 131}),
        new LevelInfo(new int[]{2, 2, 3}, new int[]{94, 80, 138}),
        new LevelInfo(new int[]{2, 3, 2}, new int[]{46, 148, 90}), //126
        new LevelInfo(new int[]{2, 3, 3}, new int[]{81, 118, 147}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{103, 97, 132}),
        new LevelInfo(new int[]{2, 2, 3}, new int[]{95, 107, 139}),
        new LevelInfo(new int[]{2, 2, 3}, new int[]{45, 11, 125}),
        new LevelInfo(new int[]{2, 2, 3}, new int[]{15, 49, 106}), //131
        new LevelInfo(new int[]{2, 2, 3}, new int[]{100, 33, 137}),
        new LevelInfo(new int[]{2, 3, 2}, new int[]{66, 101, 78}),
        new LevelInfo(new int[]{3, 2, 3}, new int[]{134, 11, 123}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{109, 108, 124}),
        new LevelInfo(new int[]{3, 2, 3}, new int[]{107, 93, 157}), //136
        new LevelInfo(new int[]{2, 2, 3}, new int[]{110, 82, 139}),
        new LevelInfo(new int[]{2, 2, 3}, new int[]{65, 17, 131}),
        new LevelInfo(new int[]{3, 3, 2}, new int[]{114, 121, 13}),
        new LevelInfo(new int[]{2, 2, 3}, new int[]{101, 64, 153}),
        new LevelInfo(new int[]{3, 3, 3}, new int[]{106, 150, 116}), //141
        new LevelInfo(new int[]{2, 3, 2}, new int[]{5, 161, 80}),
        new LevelInfo(new int[]{2, 3, 2}, new int[]{65, 110, 37}),
        new LevelInfo(new int[]{3, 3, 2}, new int[]{140, 120, 90}),
        new LevelInfo(new int[]{2, 2, 3}, new int[]{70, 7, 158}),
        new LevelInfo(new int[]{2, 3, 3}, new int[]{62, 128, 111}), //146
        new LevelInfo(new int[]{3, 2, 2}, new int[]{160, 45, 94}),
        new LevelInfo(new int[]{3, 2, 3}, new int[]{141, 65, 103}),
        new LevelInfo(new int[]{2, 2, 2}, new int[]{37, 19, 88}),
        new LevelInfo(new int[]{3, 2, 3}, new int[]{136, 87, 170})
    };

    /// <summary>
    /// Maps an index to a rank name in bands of 20, so indexes 0 to 19 all give the first name.
    /// </summary>
    public static string GetTitle(int lvl)
    {
        // Integer division picks the band and the clamp keeps it inside the seven names. For
        // example, 45 / 20 = 2 gives "Super Dork", and 149 / 20 = 7 is clamped to 6, so every
        // index from 120 up gives "Master". A negative index also clamps to 0.
        return titles[Mathf.Clamp(lvl / 20, 0, 6)];
    }

    /// <summary>
    /// True for indexes 60 to 79 and from 120 up, which are the entries marked 61 to 80 and 121 to
    /// 150, since the markers count from 1. LevelMode passes CurrLevel here: a two-dart question
    /// calls LevelSlip as soon as it loads, and a three-dart question calls it after its first
    /// successful turn.
    /// </summary>
    public static bool SlipEnabled(int lvl)
    {
        // At the edges, 59 is false, 60 and 79 are true, 80 and 119 are false, and 120 is true;
        // the check has no upper limit, so any index past the table also returns true.
        return (lvl >= 60 && lvl < 80) || lvl >= 120;
    }
}
