/*
 * Turns incoming packet bytes into typed data objects and outgoing objects into bytes. The
 * constructor fills a table that maps an int packet code to a data class. deserializeObject looks
 * up the code that PhotonService passes from each Photon event and hands the bytes to a
 * TaltaliaSerializer together with that type. SerializeObject writes any object through the same
 * serializer. PhotonService creates a new instance on each connect and also gives it to its
 * SharedCore.
 */
using System.IO;
using taltalia.interfaces;
using taltalia;
using System.Collections.Generic;
using System;

using UnityEngine;

  public class PacketSerializer : IDataSerializer {
  /// <summary>
  /// Code-to-type table in which codes 1 to 35 are each registered once. Dictionary.Add throws on a
  /// repeated key, so a duplicate code would stop the constructor with an ArgumentException.
  /// </summary>
  private Dictionary<int, Type> _registeredPackets = new Dictionary<int, Type>();
  private TaltaliaSerializer _serializer = new TaltaliaSerializer();

  public PacketSerializer() {
    _registeredPackets.Add(1, typeof(taltalia.network.data.PlayerStatusData));
    _registeredPackets.Add(2, typeof(taltalia.network.data.ErrorCodeData));
    _registeredPackets.Add(3, typeof(taltalia.network.data.GameStartData));
    _registeredPackets.Add(4, typeof(taltalia.network.data.GameEndData));
    _registeredPackets.Add(5, typeof(taltalia.network.data.GameTurnData));
    _registeredPackets.Add(6, typeof(taltalia.network.data.AuthResponseData));
    _registeredPackets.Add(7, typeof(taltalia.network.data.FriendSentGiftResultData));
    _registeredPackets.Add(8, typeof(taltalia.network.data.FriendInviteResultData));
    _registeredPackets.Add(9, typeof(taltalia.network.data.ChickOpenResultData));
    _registeredPackets.Add(10, typeof(taltalia.network.data.UseFriendRewardResultData));
    _registeredPackets.Add(11, typeof(taltalia.network.data.SummonedUnitData));
    _registeredPackets.Add(12, typeof(taltalia.network.data.UnitAttackResultData));
    _registeredPackets.Add(13, typeof(taltalia.network.data.GameTurnTimeoutData));
    _registeredPackets.Add(14, typeof(taltalia.network.data.UsedAbilityData));
    _registeredPackets.Add(22, typeof(taltalia.network.data.UnitCustomEventData));
    _registeredPackets.Add(23, typeof(taltalia.network.data.GameAbilityUpdateData));
    _registeredPackets.Add(24, typeof(taltalia.network.data.UnitsRemovedData));
    _registeredPackets.Add(25, typeof(taltalia.network.data.HeroEffectStopData));
    _registeredPackets.Add(26, typeof(taltalia.network.data.HeroUsedAbilityData));
    _registeredPackets.Add(27, typeof(taltalia.network.data.StolenChipEffectData));
    _registeredPackets.Add(28, typeof(taltalia.network.data.TrapCellEffectData));
    _registeredPackets.Add(29, typeof(taltalia.network.data.TrapDamageDealtData));
    _registeredPackets.Add(30, typeof(taltalia.network.data.SummonedTunnelData));
    _registeredPackets.Add(31, typeof(taltalia.network.data.UnitEnteredTunnelData));
    _registeredPackets.Add(32, typeof(taltalia.network.data.FriendSeaDistanceUpdateData));
    _registeredPackets.Add(33, typeof(taltalia.network.data.GameAwaitData));
    _registeredPackets.Add(34, typeof(taltalia.network.data.ChestUnitData));
    _registeredPackets.Add(35, typeof(taltalia.network.data.CloudInteractionResultData));

    // Codes 15 to 21 are added after 22 to 35; the order of the Add calls has no effect on
    // lookups.
    _registeredPackets.Add(15, typeof(taltalia.network.data.ReceiveGiftRewardData));
    _registeredPackets.Add(16, typeof(taltalia.network.data.GiftsUpdateData));
    _registeredPackets.Add(17, typeof(taltalia.network.data.CollectionUpdateData));
    _registeredPackets.Add(18, typeof(taltalia.network.data.CollectionExchangedData));
    _registeredPackets.Add(19, typeof(taltalia.network.data.ArenaJoinedData));
    _registeredPackets.Add(20, typeof(taltalia.network.data.GameTurnStartData));
    _registeredPackets.Add(21, typeof(taltalia.network.data.RankRewardObtainData));
  }

  /// <summary>
  /// An unknown code is logged and yields null, which PhotonService.onDataRecieved treats as
  /// nothing to forward. For a known code, the whole byte array is deserialized as the registered
  /// type and cast to IData.
  /// </summary>
  public IData deserializeObject(int code, byte[] data) {
    Type packetType;
    if (_registeredPackets.TryGetValue(code, out packetType)) {
      using (MemoryStream buffer = new MemoryStream(data)) {
        return (IData)_serializer.Deserialize(buffer, null, packetType);
      }
    } else {
      Debug.LogErrorFormat("packet for code {0} not found", code);
      return null;
    }
  }

  /// <summary>
  /// Returns a new array holding exactly the bytes the serializer wrote, sized to the written
  /// length rather than the stream's buffer capacity.
  /// </summary>
  public byte[] SerializeObject(object o) {
    using (MemoryStream stream = new MemoryStream()) {
      _serializer.Serialize(stream, o);
      return stream.ToArray();
    }
  }
}
