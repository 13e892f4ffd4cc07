/// <summary>
/// Three push-box words: None is 0, Is 1 and And 2.
/// </summary>
public enum PushBoxWordB
{
    None,
    Is,
    And,
}
