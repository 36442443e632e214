/*
 * Mutable container for field results: trap cells, a chip count, events, matched chip kinds and a
 * streak kind that starts as None.
 */
using System.Collections.Generic;
using taltalia.enums;
using taltalia.field.events;

namespace taltalia.model.holder
{
    public class CellResponseHolder
    {
        public List<taltalia.field.BeardmanFieldCell> Traps;

        public int ChipCount;

        public List<EvtBase> Events = new List<EvtBase>();

        public List<ChipKind> MatchedChipKinds = new List<ChipKind>();

        public ChipKind ChipStreak = ChipKind.None;
    }
}
