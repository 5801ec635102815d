/// <summary>
/// Value kinds that saved profile data can hold, single or array.
/// </summary>
public enum ESaveDataType
{
    Bool = 0,
    BoolArray,

    DateTime,

    Int,
    IntArray,

    Float,
    FloatArray,

    String,
    StringArray,
}
