/// <summary>
/// Twelve push-box words, valued 0 (None, the default) to 11 (Door).
/// </summary>
public enum PushBoxWordA
{
    None,
    Text,
    Mess,
    Wall,
    Stone,
    Pipe,
    Bomb,
    Fire,
    Water,
    Grass,
    Key,
    Door,
}
