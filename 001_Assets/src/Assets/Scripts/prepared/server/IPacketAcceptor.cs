/*
 * Declares one processPacket overload per server data type, each with the packet's index. The
 * overload is picked from the data's compile-time type. An implementer must handle every listed
 * type.
 */
using taltalia.network.data;

/// <summary>
/// Получатель пакетов сервера: PacketHandler вызывает перегрузку по типу пакета
/// </summary>
public interface IPacketAcceptor
{
	void processPacket(int packetIndex, ArenaJoinedData data);
	void processPacket(int packetIndex, GameEndData data);
	void processPacket(int packetIndex, ErrorCodeData data);
	void processPacket(int packetIndex, GameAbilityUpdateData data);
	void processPacket(int packetIndex, PlayerStatusData data);
	void processPacket(int packetIndex, GameAwaitData data);
	/// <summary>
	/// IFieldView.processStartGame takes a GameStartDataWrapper rather than this type.
	/// </summary>
	void processPacket(int packetIndex, GameStartData data);
	void processPacket(int packetIndex, SummonedUnitData data);
	void processPacket(int packetIndex, GameTurnData data);
	void processPacket(int packetIndex, GameTurnStartData data);
	void processPacket(int packetIndex, GameTurnTimeoutData data);
	void processPacket(int packetIndex, UnitAttackResultData data);
	void processPacket(int packetIndex, UnitCustomEventData data);
	void processPacket(int packetIndex, UnitsRemovedData data);
	void processPacket(int packetIndex, ChestUnitData data);
	void processPacket(int packetIndex, CloudInteractionResultData data);
	void processPacket(int packetIndex, UsedAbilityData data);
	void processPacket(int packetIndex, HeroUsedAbilityData data);
	void processPacket(int packetIndex, HeroEffectStopData data);
	void processPacket(int packetIndex, TrapDamageDealtData data);
	void processPacket(int packetIndex, TrapCellEffectData data);
	void processPacket(int packetIndex, StolenChipEffectData data);
	void processPacket(int packetIndex, UnitEnteredTunnelData data);
	void processPacket(int packetIndex, SummonedTunnelData data);
}
