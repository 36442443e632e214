/// <summary>
/// A handler that receives the AchieveProfile the event concerns.
/// </summary>
public delegate void AchieveProfileEventHandler(AchieveProfile achieve);
