/// <summary>
/// A handler told a slot id and whether that slot is enabled.
/// </summary>
public delegate void OnSlotStateUpdated(int slotId, bool isEnabled);
