/// <summary>
/// Time slot states: Started is the default 0, followed by Completed and Canceled.
/// </summary>
public enum TimeSlotState
{
    Started,
    Completed,
    Canceled,
}
