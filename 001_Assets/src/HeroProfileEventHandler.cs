/// <summary>
/// A handler that receives the HeroProfile the event concerns.
/// </summary>
public delegate void HeroProfileEventHandler(HeroProfile hero);
