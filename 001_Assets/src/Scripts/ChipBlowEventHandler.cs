/// <summary>
/// A handler that receives the ChipBlow the event concerns.
/// </summary>
public delegate void ChipBlowEventHandler(ChipBlow blow);
