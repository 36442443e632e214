/// <summary>
/// A handler that receives the PetProfile the event concerns.
/// </summary>
public delegate void PetProfileEventHandler(PetProfile pet);
