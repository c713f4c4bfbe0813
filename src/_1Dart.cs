/*
 * Holds one Dart and renders it as the type code DartsComputer.GetTypeCode returns.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class _1Dart
{
	public Dart dart1;

	public _1Dart()
	{
		
	}

	public _1Dart(Dart one)
	{
		dart1 = one;
	}

	public override string ToString()
	{
		return DartsComputer.GetTypeCode(dart1);
	}


}
