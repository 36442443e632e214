/// <summary>
/// A handler that receives the BaseActionButton that raised the event.
/// </summary>
public delegate void ActionButtonEvent(BaseActionButton button);
