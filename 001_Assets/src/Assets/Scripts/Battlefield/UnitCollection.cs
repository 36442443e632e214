/*
 * A list of battlefield units that reports removals to listeners. RemoveAt and Remove raise
 * OnRemoveUnit with one record, RemoveRange raises OnRemoveUnits with records for all removed
 * units, and RemoveAll raises OnRemoveUnits with null before removing. These members hide the List
 * methods with new, so calls made through a List<T> reference skip the events.
 */
using System;
using System.Collections.Generic;

namespace customCollection
{
	public class UnitCollection<T> : List<T> where T : DynamicUnit
	{
		public UnitCollectionEvent OnRemoveUnit;

		public UnitsCollectionEvent OnRemoveUnits;

		public new int RemoveAll(Predicate<T> match)
		{
			if (this.OnRemoveUnits != null)
			{
				this.OnRemoveUnits(null);
			}
			return base.RemoveAll(match);
		}

		public new void RemoveAt(int index)
		{
			// The record is built before removal, while the index still points at the unit.
			UnitCollectionChangeData obj = new UnitCollectionChangeData(index, base[index].id, base[index].instanceId, base[index].transform.localPosition);
			base.RemoveAt(index);
			if (this.OnRemoveUnit != null)
			{
				this.OnRemoveUnit.Invoke(obj);
			}
		}

		public new void RemoveRange(int index, int count)
		{
			UnitCollectionChangeData[] removedUnits = new UnitCollectionChangeData[count];
			for (int i = 0; i < removedUnits.Length; i++)
			{
				// Every record carries the starting index, not the unit's own position in the
				// range.
				removedUnits[i] = new UnitCollectionChangeData(index, base[i + index].id, base[i + index].instanceId, base[i + index].transform.localPosition);
			}
			base.RemoveRange(index, count);
			if (this.OnRemoveUnits != null)
			{
				this.OnRemoveUnits.Invoke(removedUnits);
			}
		}

		public new void Remove(T item)
		{
			// If the item is absent, IndexOf gives -1 and the event still fires.
			UnitCollectionChangeData obj = new UnitCollectionChangeData(base.IndexOf(item), item.id, item.instanceId, item.transform.localPosition);
			base.Remove(item);
			if (this.OnRemoveUnit != null)
			{
				this.OnRemoveUnit.Invoke(obj);
			}
		}
	}
}
