/// <summary>
/// Who controls a commander: a human player or the computer.
/// </summary>
public enum ECommanderPersona
{
    Human = 0,
    Computer,
}
