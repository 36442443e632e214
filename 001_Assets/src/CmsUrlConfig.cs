/*
 * Loads the CMS URL settings once, in the static constructor, from the bundled config/cmsUrls
 * JSON. If a read fails there, the first access to this class throws a
 * TypeInitializationException.
 */
using LitJson;

public static class CmsUrlConfig
{
  public static readonly string cmsUrl;
  public static readonly string serverCmsUrl;
  public static readonly string localeUrl;
  public static readonly string versionUrl;

  static CmsUrlConfig()
  {
    string jsonUrlConfig = ResourceLoader.loadText("config/cmsUrls");
    JsonData parsedUrlConfig = Json.ToObject(jsonUrlConfig);

    cmsUrl = (string)parsedUrlConfig["cms"];
    serverCmsUrl = (string)parsedUrlConfig["server"];
    localeUrl = (string)parsedUrlConfig["strings"];
    versionUrl = (string)parsedUrlConfig["version"];
  }
}
