/// <summary>
/// A handler told a deleted object's instance id, template id and extra data.
/// </summary>
public delegate void DeleteEvent(int instanceId, int templateId, object data);
