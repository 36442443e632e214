using taltalia.network;

public static class DataID
{
	public const byte UNIT_ATTACK = SharedCore.REQUEST_UNIT_ATTACK;
	public const byte REQUEST_UNIT_ABILITY = SharedCore.REQUEST_UNIT_ABILITY;
	public const byte REQUEST_USE_ABILITY = SharedCore.REQUEST_USE_ABILITY;
	public const byte TRIGGER_REQUEST = SharedCore.REQUEST_TRIGGER;
	public const byte CUSTOM_UNIT_EVENT = SharedCore.REQUEST_UNIT_CUSTOM_EVENT;
	public const byte REQUEST_HERO_ABILITY = SharedCore.REQUEST_HERO_ABILITY;
	public const byte REQUEST_HERO_ABILITY_STOP = SharedCore.REQUEST_HERO_ABILITY_STOP;
	public const byte REQUEST_UNIT_ENTER_TUNNEL = SharedCore.REQUEST_UNIT_ENTER_TUNNEL;
}
