/*
 * Adds a bonus level to the new-kind event used by ship games.
 */
using taltalia.@field.events;
using taltalia.enums;

public class EvtNewKindForShipGame : EvtNewKind {
  
  public int BonusLevel { get; set; }
}
