/*
 * Network message with ID 2 carrying an error code and two optional integer parameters, which stay
 * 0 when unused.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;
using taltalia.utils;

namespace taltalia.network.data
{
    [ProtoContract]
    public class ErrorCodeData : IData
    {
        [ProtoMember(1)]
        public ErrorCode ErrorID { get; set; }

        //optional parameters
        [ProtoMember(2)]
        public int Param1 { get; set; }
        [ProtoMember(3)]
        public int Param2 { get; set; }


        public override byte GetID()
        {
            return 2;
        }
    }

}
