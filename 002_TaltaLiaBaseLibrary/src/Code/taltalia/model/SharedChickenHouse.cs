/*
 * Serializable chicken house holding an end time and a list of chicks that can be looked up by
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using taltalia.cms;
using taltalia.cms.server;
using taltalia.enums;
using taltalia.interfaces;
using taltalia.model;
using taltalia.model.holder;
using ProtoBuf;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedChickenHouse
    {
        [ProtoMember(1)]
        public DateTime TimeEnd { get; set; }

        [ProtoMember(2)]
        public List<SharedChick> Chickens { get; set; }

        /// <summary>
        /// Starts with an empty list, so Get works before any chick is added.
        /// </summary>
        public SharedChickenHouse()
        {
            this.Chickens = new List<SharedChick>();
        }

        /// <summary>
        /// Returns the first chick of that type, or null if there is none.
        /// </summary>
        public SharedChick Get(ChickenType type)
        {
            return this.Chickens.FirstOrDefault(chick => chick.Type == type);
        }
    }
}
