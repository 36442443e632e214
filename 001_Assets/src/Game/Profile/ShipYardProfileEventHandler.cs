/// <summary>
/// A handler that receives the ShipYardProfile the event concerns.
/// </summary>
public delegate void ShipYardProfileEventHandler(ShipYardProfile shipYard);
