/// <summary>
/// Three directions; GameData.HomeDirection holds one of them and is Left by default.
/// </summary>
public enum Direction
{
    Left,
    Right,
    Up
}
