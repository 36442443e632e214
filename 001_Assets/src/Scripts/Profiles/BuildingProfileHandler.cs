/// <summary>
/// A handler that receives the BuildingProfile the event concerns.
/// </summary>
public delegate void BuildingProfileHandler(BuildingProfile building);
