/*
 * Chip counts per ChipKind, serialized as a dictionary. A kind is either absent or mapped to its
 * count. Reduce and Steal delete the key once the count reaches zero, so GetCount reports 0 for an
 * absent kind.
 */
using System;
using System.Collections.Generic;
using taltalia.enums;
using ProtoBuf;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedWallet
    {
        [ProtoMember(1)]
        public Dictionary<ChipKind, int> chips = new Dictionary<ChipKind,int>();

        /// <summary>
        /// Stops at int.MaxValue instead of wrapping: 2,147,483,000 plus 1,000 stores int.MaxValue.
        /// A new kind is stored with count exactly as given, without that check.
        /// </summary>
        public void Add(ChipKind kind, int count = 1)
        {
            if (this.chips.ContainsKey(kind))
            {
                int i = this.chips[kind];
                try
                {
                    i = checked(i + count);
                }
                catch (OverflowException)
                {
                    i = int.MaxValue;
                }
                
                this.chips[kind] = i;
            }
            else
            {
                this.chips.Add(kind, count);
            }
        }

        public void Clear()
        {
            this.chips.Clear();
        }

        /// <summary>
        /// An absent kind fails even when the count asked for is zero or negative.
        /// </summary>
        public bool IsEnought(ChipKind kind, int count)
        {
            if (this.chips.ContainsKey(kind))
                return this.chips[kind] >= count;
            return false;
        }

        /// <summary>
        /// A missing kind is ignored. Reducing 5 by 7 removes the key rather than storing -2.
        /// </summary>
        public void Reduce(ChipKind kind, int count)
        {
            if (this.chips.ContainsKey(kind))
            {
                int result = this.chips[kind];
                result -= count;
                if (result <= 0)
                    this.chips.Remove(kind);
                else
                    this.chips[kind] = result;
            }
        }
        public int GetCount(ChipKind kind)
        {
            if (this.chips.ContainsKey(kind))
                return this.chips[kind];
            return 0;
        }

        /// <summary>
        /// Takes at most what exists and returns the amount taken. Holding 5, stealing 3 leaves 2
        /// and returns 3; stealing 8 removes the kind and returns 5.
        /// </summary>
        public int Steal(ChipKind kind, int count)
        {
            if (this.chips.ContainsKey(kind))
            {
                int woCount = this.chips[kind];
                if (woCount >= count)
                {
                    woCount -= count;
                    if (woCount <= 0)
                        this.chips.Remove(kind);
                    else
                        this.chips[kind] = woCount;
                    return count;
                }
                else
                {
                    this.chips.Remove(kind);
                    return woCount;
                }
            }
            return 0;
        }
    }
}
