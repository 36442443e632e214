/*
 * One secondary item stat: the parameter kind and its percent, kept in SharedItem.StatParameters.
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
    public class SharedItemSecondParam
    {
        [ProtoMember(1)]
        public ItemParamKind Kind { get; set; }

        [ProtoMember(2)]
        public int Percent { get; set; }
    }
}
