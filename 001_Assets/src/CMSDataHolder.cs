/*
 * Keeps the configured arena round duration so it can be restored later.
 */
using ixdatra.service;

public static class CMSDataHolder {
  
  public static int ArenaRoundDurationSec;

  public static void saveOriginalData(CMS cms) {
    ArenaRoundDurationSec = CMS.config.ArenaRoundDurationSec;
  }
}
