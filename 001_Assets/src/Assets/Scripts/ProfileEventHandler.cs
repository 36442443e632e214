/// <summary>
/// A handler that receives the Profile the event is about.
/// </summary>
public delegate void ProfileEventHandler(Profile profile);
