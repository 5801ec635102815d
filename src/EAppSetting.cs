/// <summary>
/// Lists the app settings; there is one, for rotating the board.
/// </summary>
public enum EAppSetting
{
    RotateBoardOnPlayerChange = 0,
}
