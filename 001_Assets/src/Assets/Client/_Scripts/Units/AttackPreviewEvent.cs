/// <summary>
/// Given a target's instance id, the handler returns a DynamicUnitCommand.
/// </summary>
public delegate DynamicUnitCommand AttackPreviewEvent(int targetInstanceId);
