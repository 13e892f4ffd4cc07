/// <summary>
/// Six bubble keys, valued 0 to 5 in their declared order.
/// </summary>
public enum BubbleKey
{
    BubbleCanNotBack,
    BubbleOver,
    BubbleOverYes,
    BubbleScareMe,
    BubbleSeemsFly,
    BubbleStart,
}
