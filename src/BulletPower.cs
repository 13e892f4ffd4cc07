/// <summary>
/// Four bullet powers valued 0 to 3, with None as default.
/// </summary>
public enum BulletPower
{
    None,
    Light,
    Normal,
    Heavy,
}
