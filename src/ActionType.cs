/// <summary>
/// Four action kinds, Move, Delay, Rotate and Scale, valued 0 to 3.
/// </summary>
public enum ActionType
{
    Move,
    Delay,
    Rotate,
    Scale,
}
