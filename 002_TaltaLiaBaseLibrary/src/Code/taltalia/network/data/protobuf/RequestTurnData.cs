/*
 * Request with message ID 3 listing the selected field cells as integers; the list is marked
 * required.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;
using taltalia.utils;

namespace taltalia.network.data
{
    [ProtoContract]
    public class RequestTurnData : IData
    {
        [ProtoMember(1,IsRequired=true)]
        public List<int> SelectedCells { get; set; }


        public override byte GetID()
        {
            return 3;
        }
    }

}
