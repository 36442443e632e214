/*
 * Static holder for a CachableResourceLoader; init must run before getResourceContent, which
 * forwards the call to that loader.
 */
namespace ixdatra.serverModelFakes
{
    public static class ServerCmsLoader
    {
        private static CachableResourceLoader _resourceLoder;
        
        public static void init(CachableResourceLoader resourceLoder)
        {
            _resourceLoder = resourceLoder;
        }
        
        public static string getResourceContent()
        {
            return _resourceLoder.getResourceContent();
        }
    }
}
