/*
 * Extends the one-dart holder with a second Dart; ToString joins both type codes with a plus sign.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.Analytics;

public class _2Darts : _1Dart
{
	public Dart dart2;
	public _2Darts()
	{
		
	}
	public _2Darts(Dart one, Dart two)
	{
		dart1 = one;
		dart2 = two;
	}

	public override string ToString()
	{
		return string.Format("{0}+{1}", DartsComputer.GetTypeCode(dart1), DartsComputer.GetTypeCode(dart2));
	}

	
}
