/*
 * Base for network messages. Each subclass supplies a one-byte message ID, and BuildMe puts its
 * serialized form in a dictionary under key 1, or null there when IsEmpty returns true.
 */
using System;
using System.Collections.Generic;
using taltalia.network;

namespace taltalia.interfaces
{
    public abstract class IData
    {
        public abstract byte GetID();

        public Dictionary<byte, Object> BuildMe(SharedCore core)
        {
            return new Dictionary<byte, object>
            {
                { 1, IsEmpty()?null:core.SerializeToStream(this) }
            };
        }

        /// <summary>
        /// Subclasses override this to send null instead of a payload; by default a payload is
        /// always sent.
        /// </summary>
        protected virtual bool IsEmpty()
        {
            return false;
        }
    }
}
