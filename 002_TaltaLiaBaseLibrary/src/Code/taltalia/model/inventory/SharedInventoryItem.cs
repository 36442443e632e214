/*
 * Persistable inventory entry made of an item ID and a count. ISaveable supplies its insert and
 * update status, which is not serialized.
 */
using System;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.utils;
using taltalia.enums;
using taltalia.model;

namespace taltalia.model.inventory
{
    [ProtoContract]
    public class SharedInventoryItem : ISaveable
    {
        [ProtoMember(1)]
        public int ID { get; set; }

        [ProtoMember(2)]
        public int Count { get; set; }

        public override string ToString()
        {
            return String.Format("Item(ID:{0} Count:{1})", ID, Count);
        }
    }
}
