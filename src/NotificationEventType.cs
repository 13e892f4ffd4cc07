/// <summary>
/// Five event types, valued 0 to 4, that key EventCenter listeners.
/// </summary>
public enum NotificationEventType
{
    Text,
    Image,
    Sprite,
    Order,
    StatRecieve,
}
