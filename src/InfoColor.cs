/// <summary>
/// Three info colours, Black, Green and Red, valued 0 to 2.
/// </summary>
public enum InfoColor
{
    Black,
    Green,
    Red,
}
