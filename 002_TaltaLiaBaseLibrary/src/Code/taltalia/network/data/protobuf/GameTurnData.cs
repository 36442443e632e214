/*
 * Network message with ID 5 describing one field turn: the cells involved, the events raised and
 * the turn type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;
using taltalia.utils;
using taltalia.field;
using taltalia.field.events;

namespace taltalia.network.data
{
    [ProtoContract]
    public class GameTurnData : IData
    {
        [ProtoMember(1)]
        public List<BeardmanFieldCell> Cells { get; set; }

        [ProtoMember(2)]
        public List<EvtBase> Events { get; set; }

        [ProtoMember(3)]
        public FieldTurnType Type { get; set; }



        public override byte GetID()
        {
            return 5;
        }
    }

}
