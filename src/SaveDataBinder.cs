/*
 * BinaryFormatter calls BindToType for each type named in the stream. The binder resolves that
 * name and returns only allowed types. Anything else throws a SerializationException, which stops
 * the deserialization.
 */
using System;
using System.Runtime.Serialization;

/// <summary>
/// Restricts deserialized save data to the game's own types and plain values
/// </summary>
public sealed class SaveDataBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        // Type.GetType returns null for a name it cannot resolve, and that case falls through to
        // the throw.
        Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
        if (type != null && IsAllowed(type))
        {
            return type;
        }
        throw new SerializationException("Unexpected type in save data: " + typeName);
    }

    private static bool IsAllowed(Type type)
    {
        // Arrays are unwrapped to their element type, so LevelData[] is checked as LevelData.
        while (type.IsArray)
        {
            type = type.GetElementType();
        }
        return type.Assembly == typeof(SaveDataBinder).Assembly
            || type.IsPrimitive
            || type == typeof(string)
            || type == typeof(decimal)
            || type == typeof(DateTime);
    }
}
