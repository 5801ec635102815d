/// <summary>
/// Tile kinds; Normal, the zero value, is the default.
/// </summary>
public enum ETileType
{
    Normal = 0,
    Pit,
    Pillar
}
