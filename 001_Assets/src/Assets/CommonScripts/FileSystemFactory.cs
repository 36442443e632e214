/// <summary>
/// Always returns a new StdFileSystem, the System.IO-based handler FileIO uses.
/// </summary>
public class FileSystemFactory
{
	public static FileSystemHandler create()
	{
		return new StdFileSystem();
	}
}
