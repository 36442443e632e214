/// <summary>
/// A handler that receives the TimeSlot the event concerns.
/// </summary>
public delegate void TimeSlotEventHandler(TimeSlot slot);
