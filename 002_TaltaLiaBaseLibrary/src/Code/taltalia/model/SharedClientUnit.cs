/*
 * Serializable unit choice sent in RequestJoinArena.SelectedUnits: template ID, upgrade level,
 * count and a power value.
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
    public class SharedClientUnit
    {

        [ProtoMember(1)]
        public int ID { get; set; }
        
        
        [ProtoMember(2)]
        public int UpgradeLevel { get; set; }
        
        [ProtoMember(3)]
        public int Count { get; set; }
        
        [ProtoMember(4)]
        public long Power { get; set; }
    }
}
