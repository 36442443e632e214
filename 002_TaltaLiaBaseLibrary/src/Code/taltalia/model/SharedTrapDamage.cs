/*
 * Serializable record of one trap hit: attacker and target unit IDs, the damage, an HP value and
 * the cell ID.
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
    public class SharedTrapDamage
    {
        [ProtoMember(1)]
        public int Attacker { get; set; }

        [ProtoMember(2)]
        public int Target { get; set; }

        [ProtoMember(3)]
        public double Damage { get; set; }

        [ProtoMember(4)]
        public double HP { get; set; }

        [ProtoMember(5)]
        public int CellID { get; set; }
    }
}
