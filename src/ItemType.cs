/// <summary>
/// Thirteen item types, valued 0 (CoverKeyCollider) to 12 (Special).
/// </summary>
public enum ItemType
{
    CoverKeyCollider,
    Gravity,
    Off,
    Pistal,
    Bomb,
    Spike,
    HouseMove,
    RocketLaucher,
    SubMachineGun,
    Power,
    MachineGun,
    Take,
    Special,
}
