/*
 * Pairs a main and a support collection with a spin time and a spin cost, and lists the item IDs
 * each collection currently requires. Main slots 4 and 5 share items with support slots 4 and 3:
 * main checks its own slot first, while support always reads from main.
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
    public class SharedCollectionsField
    {
        [ProtoMember(1)]
        public SharedCollection main { get; set; }

        [ProtoMember(2)]
        public SharedCollection support { get; set; }

        [ProtoMember(3)]
        public DateTime TimeSpin { get; set; }

        [ProtoMember(4)]
        public int SpinCost { get; set; }

        /// <summary>
        /// Walks main slots 1 to Size through the shifted Get, and main and support must both be
        /// set. An empty slot 4 or 5 falls back to support slot 4 or 3, and other empty slots are
        /// skipped, so the list can be shorter than Size.
        /// </summary>
        public List<int> GetMainItemsRequired()
        {
            List<int> items = new List<int>();
            for (int i = 1; i <= main.Size; ++i)
            {
                SharedCollectionItem item = main.Get(i);
                if (item != null)
                {
                    items.Add(item.ID);
                }
                else
                {
                    switch (i)
                    {
                        case 4:
                            item = support.Get(4);
                            break;
                        case 5:
                            item = support.Get(3);
                            break;
                    }
                    if (item != null)
                        items.Add(item.ID);
                }
            }
            return items;
        }

        /// <summary>
        /// Walks support slots 1 to Size. Support's own entries at slots 3 and 4 are never read
        /// here, and slots that hold no item add nothing to the list.
        /// </summary>
        public List<int> GetSupportItemsRequired()
        {
            List<int> items = new List<int>();
            for (int i = 1; i <= support.Size; ++i)
            {
                SharedCollectionItem item;
                switch (i)
                {//3 and 4 - items which are owning mainitems#5 and #4
                    case 3:
                        item = main.Get(5);
                        break;
                    case 4:
                        item = main.Get(4);
                        break;
                    default:
                        item = support.Get(i);
                        break;
                }
                if (item != null)
                    items.Add(item.ID);
            }
            return items;
        }

    }
}
