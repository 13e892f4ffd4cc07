/// <summary>
/// Four directions, Left, Right, Up and Down, valued 0 to 3.
/// </summary>
public enum Direction
{
    Left,
    Right,
    Up,
    Down,
}
