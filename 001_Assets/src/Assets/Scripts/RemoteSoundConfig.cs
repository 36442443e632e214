// a track of a remote playlist: chance is in percent
public class RemoteSoundConfig
{
	public string url;
	/// <summary>
	/// A float, so fractional percentages such as 12.5 fit.
	/// </summary>
	public float chance;
}
