/*
 * Holds a list of field cells and counts how many of them BeardmanGameLogic.IsBonusCell accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using taltalia.enums;
using ProtoBuf;
using taltalia.cms;
using taltalia.utils;
using taltalia.field.events;
using taltalia.abilities;
using taltalia.model;


namespace taltalia.field
{
    public class BeardmanCellPath
    {
        List<BeardmanFieldCell> list;
        public List<BeardmanFieldCell> Cells
        {
            get
            {
                return list;
            }
            set
            {
                list = value;
            }
        }

        /// <summary>
        /// Cells must be set first, because LINQ's Where throws on a null source list.
        /// </summary>
        public int GetBonusCellsCount()
        {
            return Cells.Where(cell => BeardmanGameLogic.IsBonusCell(cell)).Count();
        }
    }
}
