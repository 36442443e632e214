/*
 * Serializable army of one owner: units keyed by int, plus a chip wallet. SharedFighter.AddChip
 * dereferences Wallet whenever an army is attached.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.enums;
using taltalia.cms.server;
using taltalia.cms;
using taltalia.model.holder;
using taltalia.utils;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedArmy
    {
        public SharedArmy()
        {
        }
        [ProtoMember(1)]
        public long OwnerID { get; set; }

        [ProtoMember(2)]
        public Dictionary<int, SharedServerUnit> Units { get; set; }

        [ProtoMember(3)]
        public SharedWallet Wallet { get; set; }      
    }
}
