/*
 * Serializable trap state holding the owning player's ID and a lifetime value.
 */
using ProtoBuf;
using taltalia.enums;
using taltalia.cms.server;
using taltalia.cms;
using taltalia.model.holder;
using taltalia.utils;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedTrapData
    {
        [ProtoMember(1)]
        public long OwnerID { get; set; }

        [ProtoMember(2)]
        public int Lifetime { get; set; }
    }
}
