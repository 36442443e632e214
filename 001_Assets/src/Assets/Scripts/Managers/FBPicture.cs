/// <summary>
/// A picture wrapper whose data holds its URL, pixel size and silhouette flag.
/// </summary>
public struct FBPicture
{
	public FBPictureData data;
}

public struct FBPictureData
{
	public string url;
	public int width;
	public int height;
	public bool is_silhouette;
}

public class FBPagingData
{
}

public class FBSummaryData
{
}
