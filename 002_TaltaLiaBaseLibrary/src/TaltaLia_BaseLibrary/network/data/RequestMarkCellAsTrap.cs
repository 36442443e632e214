/*
 * Protobuf contract for request 16, listing the int identifiers of the cells to mark as traps.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;

namespace taltalia.network.data
{
	[ProtoContract]
	public class RequestMarkCellAsTrap : IData
	{
        [ProtoMember(1, IsRequired = true)]
        public List<int> Cells { get; set; }
        public override byte GetID() { return SharedCore.REQUEST_MARK_CELL_AS_TRAP; }
	}
}
