/// <summary>
/// A handler told which resource of a Profile changed, and by how much (delta).
/// </summary>
public delegate void ProfileResourceEventHandler(Profile profile, ResourceKind kind, int delta);
