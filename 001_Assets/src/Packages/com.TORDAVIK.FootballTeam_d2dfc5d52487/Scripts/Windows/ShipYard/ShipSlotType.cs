public enum ShipSlotType
{
}
