/*
 * Declares what a battle field view is told. It covers game start and end, a lost connection, turn
 * events, unit commands and abilities, and the field's chip and cell changes: match line, fall,
 * explode, spawn, bonus and reshuffle. Most process methods take a packet index together with a
 * data type that IPacketAcceptor also receives. The view can therefore be fed in the same order
 * the packets arrived.
 */
using System.Collections.Generic;
using taltalia.enums;
using taltalia.field.events;
using taltalia.network.data;

public interface IFieldView
{
    void connectionLost();
    void processEndGame(GameEndData gameEndData);
    void finishCurrentTurn();
    void unitHasToBeDead(int packetIndex, int unitInstanceId);
    void attackTargetIsDead(int packetIndex, int unitInstanceId, int targetInstanceId);
    void processStartGame(GameStartDataWrapper data);
    void processTurnEvents(int packetIndex, GameTurnData data);
    /// <summary>
    /// Unlike its neighbours, this takes a ready command and no packet index.
    /// </summary>
    void processUnitCommand(DynamicUnitCommand x);
    void processGameAbilityUpdateData(int packetIndex, GameAbilityUpdateData x);
    void processUnitSummon(int packetIndex, SummonedUnitData x);
    void processChestUnitData(int packetIndex, ChestUnitData x);
    void processCloudInteraction(int packetIndex, CloudInteractionResultData x);
    void processUsedAbilityData(int packetIndex, UsedAbilityData x);
    void processHeroUsedAbilityData(int packetIndex, HeroUsedAbilityData x);
    void processHeroEffectStopData(int packetIndex, HeroEffectStopData x);
    void processTrapDamageDealtData(int packetIndex, TrapDamageDealtData x);
    void processTrapCellEffectData(int packetIndex, TrapCellEffectData x);
    void processStolenChipEffectData(int packetIndex, StolenChipEffectData x);
    void processUnitEnteredTunnelData(int packetIndex, UnitEnteredTunnelData x);
    void processSummonedTunnelData(int packetIndex, SummonedTunnelData x);
    void clearMatchLine();
    /// <summary>
    /// Cells are addressed by a single index, both here and in the chip calls below.
    /// </summary>
    void addChipToMatchLine(int index);
    void fallChip(int indexFrom, int indexTo);
    void explodeCell(int index, Player player);
    /// <summary>
    /// bonusLevel defaults to 0 when the caller gives none.
    /// </summary>
    void spawnChip(int index, ChipKind kind, int bonusLevel = 0);
    void spawnChipAtTop(int index, ChipKind kind, int cellsInCollumnWillBeSpawned);
    void processBonusCell(int index, ChipKind kind, List<int> indexes, Player player);
    /// <summary>
    /// The reshuffle's events come as a list, with one EvtSneaky passed on its own.
    /// </summary>
    void reshuffleField(List<EvtBase> reshuffleEvents, EvtSneaky eventSneaky);
}
