/// <summary>
/// Eleven text keys, valued 0 (Loading) to 10 (EmailFaild).
/// </summary>
public enum TextKey
{
    Loading,
    Responsing,
    ConfirmOnSteam,
    AchievementUsed,
    NotOwn,
    NoTitleOrContent,
    EmailFormat,
    DefaultPic,
    Emailing,
    EmailSuccess,
    EmailFaild,
}
