/*
 * Initializes strings, info and server CMS data from their loaders, then starts the CMS load. It
 * registers a handler that stores the original CMS data when loading ends.
 */
using UnityEngine;
using Purchases;
using ixdatra.serverModelFakes;
using ixdatra.service;

public static class DataInitilizer
{
	public static void loadDataFiles()
	{
    // Two attempts at most. The first exception is logged and the cached files are deleted before
    // retrying, and a second exception is rethrown to the caller.
    for (int i = 0; i < 2; i++)
    {
      try
      {
        Strings.init(ResourceLoaders.stringsLoder);
        Info.init(ResourceLoaders.infoLoder);      
        ServerCmsLoader.init(ResourceLoaders.serverLoder);

        // Registered before load() so the handler is already in place whenever the load reports
        // its end.
        CMS.Instance().SetLoadEndEvent((string result) => 
        { 
          CMSDataHolder.saveOriginalData(CMS.Instance()); 
          return; 
        });

        CMS.Instance().load();
        break;
      }
      catch (System.Exception ex)
      {
        if (i == 0)
        {
          Debug.LogError("Exception during data loading: " + ex.ToString());
          // Clears the three loaders' caches so the retry does not read the same cached files
          // again.
          removeCachedFiles();
        }
        else
        {
          throw ex;
        }
      }
    }
	}

  private static void removeCachedFiles()
  {
    Debug.Log("clearing caches and retry");
    ResourceLoaders.stringsLoder.deleteCachedFile();
    ResourceLoaders.infoLoder.deleteCachedFile();
    ResourceLoaders.serverLoder.deleteCachedFile();
  }
}
