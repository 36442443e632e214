/*
 * Reads the newest app version from a JSON config text; if parsing or the key lookup throws, it
 * uses the installed build's version instead.
 */
using System;
using UnityEngine;
using LitJson;


public class AppConfig
{
  public readonly string actualAppVersion;

  public AppConfig (string jsonText)
  {
    try 
    {
      JsonData parsedConfig = Json.ToObject (jsonText);

      actualAppVersion = (string)parsedConfig ["actualAppVersion"];
    } 
    catch (Exception) 
    {
      actualAppVersion = Application.version;
    }
  }
}
