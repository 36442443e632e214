/*
 * Serializable ring of indexed items whose lookups are shifted by Diff; DoTwist advances the shift
 * and wraps it to 0 at Size.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;
using taltalia.cms.server;
using taltalia.cms;
using taltalia.model.holder;
using taltalia.utils;
using taltalia.model;

namespace taltalia.model.collections
{
    [ProtoContract]
    public class SharedCollection
    {
        [ProtoMember(1)]
        public List<SharedCollectionItem> Items { get; set; }

        [ProtoMember(2)]
        public int Diff { get; set; }

        [ProtoMember(3)]
        public int Size { get; set; }

        public void DoTwist()
        {
            ++Diff;
            if (Diff >= Size)
                Diff = 0;
        }

        /// <summary>
        /// Indices are 1-based. With Size 5 and Diff 2, index 4 maps to 6 and then wraps to 1,
        /// while index 3 maps to 5 and stays, since only values above Size wrap. Returns null when
        /// no item has that Index.
        /// </summary>
        public SharedCollectionItem Get(int index)
        {
            int target = index + Diff;
            while (Size > 0 && target > Size)
                target -= Size;
            return Items.Find(i => i.Index == target);
        }
    }
}
