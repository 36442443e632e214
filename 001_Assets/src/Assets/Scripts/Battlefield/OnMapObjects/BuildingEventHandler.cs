/// <summary>
/// A handler that receives the BaseBuilding the event is about.
/// </summary>
public delegate void BuildingEventHandler(BaseBuilding building);
