/// <summary>
/// One member for each entry of Images/Achievement/text_data, named CUSTOM_steamID_index as the
/// packer tool writes the list.
/// </summary>
public enum GameAchievement
{
    CUSTOM_111_1,
    CUSTOM_111_3,
    CUSTOM_222_3,
}
