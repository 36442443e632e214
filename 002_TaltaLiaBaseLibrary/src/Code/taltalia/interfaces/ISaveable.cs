/*
 * Tracks which SQL action a stored object needs. StatusNew marks it insert, StatusChanged marks it
 * update, and StatusOk resets it to none.
 */
using taltalia.enums;
using ProtoBuf;

namespace taltalia.interfaces
{
    [ProtoContract]
    public abstract class ISaveable
    {
        /// <summary>
        /// Has no ProtoMember attribute, so it is not among the serialized fields.
        /// </summary>
        private SQLstate state = SQLstate.none;

        public void StatusChanged()
        {
            // Only none moves to update, so an object marked insert stays an insert after later
            // changes.
            switch (state)
            {
                case SQLstate.none:
                    state = SQLstate.update;
                    break;
            }
        }

        public void StatusNew()
        {
            state = SQLstate.insert;
        }

        public void StatusOk()
        {
            state = SQLstate.none;
        }

        public SQLstate Status
        {
            get
            {
                return state;
            }
        }
    }
}
