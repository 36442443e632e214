/*
 * Tells a handler whether the installed build is the current version. When offline it answers true
 * at once. When online, a coroutine on this component downloads the CMS version document, parses
 * it with AppConfig and compares it with Application.version.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

public class AppConfigLoader : MonoBehaviour
{
  public void checkVersion(Action<bool> resultHandler)
  {
    if (Reachability.isOnline()) 
    {
      StartCoroutine(checkVersionImp(resultHandler));
    } 
    else if (resultHandler != null)
    {
      resultHandler(true);
    }
  }

  private IEnumerator checkVersionImp(Action<bool> resultHandler)
  {
    string url = NetworkConfigurationAccessPoint.connection.cmsUrl + CmsUrlConfig.versionUrl;

    WWW www = new WWW(url);
    yield return www;

    // Stays true on a network error or an empty body, so a failed check does not report the build
    // as outdated.
    bool isVerionActual = true;
    string error = www.error;
    if (string.IsNullOrEmpty(error))
    {
      string downloadedContent = www.text;
      if (!string.IsNullOrEmpty(downloadedContent))
      {
        AppConfig appConfig = new AppConfig(downloadedContent);
        isVerionActual = VersionComparer.compareVersions(appConfig.actualAppVersion, Application.version);
      }
    }

    if (resultHandler != null)
    {
      resultHandler(isVerionActual);
    }
  }
}
