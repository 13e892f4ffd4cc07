/// <summary>
/// Declares no members, so its only values are integer casts, defaulting to 0.
/// </summary>
public enum PlantFormType
{
}
