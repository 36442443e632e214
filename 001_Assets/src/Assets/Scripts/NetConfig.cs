/*
 * Holds the network settings as fields of a Unity component and exposes them through a static
 * accessor. The component lists connection targets and picks one by index. The accessor loads the
 * component once from the Resources prefab Config/netConfig and reads its values from then on.
 */
using System;
using UnityEngine;

public class NetConfig : MonoBehaviour
{
  public ConnectionDesc[] connections;
  public int protocolVersion;
  public string appId;

  public int connectionToUse;

  public ConnectionDesc connection
  {
    // Indexes the array directly, so connectionToUse must lie within connections.
    get { return connections[connectionToUse]; }
  }

  public bool isProduction
  {
    // Only index 0 counts as production, so the production target must be the first array entry.
    get { return connectionToUse == 0; }
  }
}

public static class NetworkConfigurationAccessPoint
  {
  static NetConfig _config;

  static NetworkConfigurationAccessPoint()
  {
    //Fetching resources is done once in the constructor, then values picked anywhere from the code
    _config = ((GameObject)Resources.Load("Config/netConfig")).GetComponent<NetConfig>();
  }

  public static ConnectionDesc connection
  {
    get { return _config.connection; }
  }

  public static bool isProduction
  {
    get { return _config.isProduction; }
  }

  public static int protocolVersion
  {
    get { return _config.protocolVersion; }
  }

  public static string appId
  {
    get { return _config.appId; }
  }
}

[Serializable]
public class ConnectionDesc
{
  public string name;
  public string ip;
  public int port;
  public string cmsUrl;

  public override string ToString()
  {
    return string.Format("[{0}: {1}:{2}; cmsServer={3}]", name, ip, port, cmsUrl);
  }
}
