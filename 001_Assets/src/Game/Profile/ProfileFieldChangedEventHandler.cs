/// <summary>
/// A handler told which SocialProfile field changed, with its old and new values.
/// </summary>
public delegate void ProfileFieldChangedEventHandler(SocialProfile profile, string field, object oldValue, object newValue);
