/// <summary>
/// Two effect kinds: UIEffect is 0, the default, and ObjectEffect 1.
/// </summary>
public enum EffectType
{
    UIEffect,
    ObjectEffect,
}
