/*
 * A single dart throw, pairing the kind of bed hit with the points it scores; two darts compare
 * equal when both fields match.
 */
using UnityEngine;

public struct Dart
{
    public DartType type;
    public int value;

    public Dart(DartType dtype, int val)
    {
        type = dtype;
        value = val;
    }

    public override bool Equals(object obj)
    {
        Dart d = (Dart)obj;
        return (d.type == this.type && d.value == this.value);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
