/*
 * Dispatches incoming packets by their exact runtime type to the matching typed processPacket
 * overload of the acceptor, along with a running packet index. The handler table is filled once in
 * the constructor, with one casting delegate per packet type. Each completed call to process
 * advances the index whether or not a handler exists, so indices count all packets seen: the third
 * packet gets index 2 even if the first was unknown.
 */
using System;
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.network.data;
using UnityEngine;

namespace Logic.Generic {
    public class PacketHandler {
        private IPacketAcceptor _acceptor;
        /// <summary>
        /// Keys are exact types, so a subclass of a registered packet type is not found and is
        /// reported as unknown.
        /// </summary>
        private Dictionary<Type, Action<int, IData>> _packetHandlers = new Dictionary<Type, Action<int, IData>>();

        /// <summary>
        /// Starts at zero and is the index handed to the handler for the packet being processed.
        /// </summary>
        private int _packetIndex;

        public PacketHandler(IPacketAcceptor acceptor) {
            _acceptor = acceptor;
            fillPacketHandlers();
        }

        /// <summary>
        /// The packet must not be null, since its runtime type is read before any lookup.
        /// </summary>
        public void process(IData packet) {
            var type = packet.GetType();
            Action<int, IData> action;
            if (_packetHandlers.TryGetValue(type, out action)) {
                // The handler runs before the index advances, so an exception thrown here leaves
                // the index unchanged.
                action(_packetIndex, packet);
            } else {
                Debug.LogError("unknown packet type: " + type.Name);
            }

            // Incremented after dispatch, so a handler sees the index of its own packet and the
            // next packet gets one more.
            _packetIndex += 1;
        }

        /// <summary>
        /// Each delegate casts to its concrete type so the compiler binds the matching
        /// processPacket overload. A new packet type needs both an entry here and an overload on
        /// the acceptor, and registering a type twice makes Dictionary.Add throw.
        /// </summary>
        void fillPacketHandlers() {
            _packetHandlers.Add(typeof(PlayerStatusData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (PlayerStatusData) x); });
            _packetHandlers.Add(typeof(GameStartData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (GameStartData) x); });
            _packetHandlers.Add(typeof(GameEndData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (GameEndData) x); });
            _packetHandlers.Add(typeof(ErrorCodeData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (ErrorCodeData) x); });
            _packetHandlers.Add(typeof(ArenaJoinedData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (ArenaJoinedData) x); });
            _packetHandlers.Add(typeof(GameTurnData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (GameTurnData) x); });
            _packetHandlers.Add(typeof(GameTurnTimeoutData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (GameTurnTimeoutData) x); });
            _packetHandlers.Add(typeof(GameTurnStartData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (GameTurnStartData) x); });
            _packetHandlers.Add(typeof(SummonedUnitData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (SummonedUnitData) x); });
            _packetHandlers.Add(typeof(UnitAttackResultData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (UnitAttackResultData) x); });
            _packetHandlers.Add(typeof(UsedAbilityData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (UsedAbilityData) x); });
            _packetHandlers.Add(typeof(UnitCustomEventData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (UnitCustomEventData) x); });
            _packetHandlers.Add(typeof(GameAbilityUpdateData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (GameAbilityUpdateData) x); });
            _packetHandlers.Add(typeof(UnitsRemovedData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (UnitsRemovedData) x); });
            _packetHandlers.Add(typeof(HeroEffectStopData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (HeroEffectStopData) x); });
            _packetHandlers.Add(typeof(HeroUsedAbilityData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (HeroUsedAbilityData) x); });
            _packetHandlers.Add(typeof(StolenChipEffectData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (StolenChipEffectData) x); });
            _packetHandlers.Add(typeof(TrapCellEffectData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (TrapCellEffectData) x); });
            _packetHandlers.Add(typeof(TrapDamageDealtData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (TrapDamageDealtData) x); });
            _packetHandlers.Add(typeof(SummonedTunnelData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (SummonedTunnelData) x); });
            _packetHandlers.Add(typeof(UnitEnteredTunnelData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (UnitEnteredTunnelData) x); });
            _packetHandlers.Add(typeof(GameAwaitData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (GameAwaitData) x); });
            
            _packetHandlers.Add(typeof(ChestUnitData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (ChestUnitData) x); });
            
            _packetHandlers.Add(typeof(CloudInteractionResultData),
                delegate(int i, IData x) { _acceptor.processPacket(i, (CloudInteractionResultData) x); });
        }
    }
}
