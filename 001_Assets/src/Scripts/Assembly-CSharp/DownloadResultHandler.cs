/// <summary>
/// A handler that receives a DownloadingEvent describing a download.
/// </summary>
public delegate void DownloadResultHandler(DownloadingEvent e);
