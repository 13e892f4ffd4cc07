/// <summary>
/// Three push-box word types, A, B and C, valued 0 to 2.
/// </summary>
public enum PushBoxWordType
{
    A,
    B,
    C,
}
