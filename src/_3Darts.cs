/*
 * Adds a third Dart and prints all three type codes joined by plus signs.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class _3Darts : _2Darts
{
	public Dart dart3;
	/// <summary>
	/// The empty base constructor runs first, so every field is assigned here.
	/// </summary>
	public _3Darts(Dart one, Dart two, Dart three)
	{
		dart1 = one;
		dart2 = two;
		dart3 = three;
	}

	public override string ToString()
	{
		return string.Format("{0}+{1}+{2}", DartsComputer.GetTypeCode(dart1), DartsComputer.GetTypeCode(dart2),
			DartsComputer.GetTypeCode(dart3));
	}


}
