/*
 * Holds one unit collection change in read-only fields set once by the constructor: a collection
 * index, a unit template id and a unit instance id.
 */
namespace customCollection
{
	public class UnitCollectionChangeData
	{
		public readonly int collectionIndex;

		public readonly int unitTemplateID;

		public readonly int unitInstanceID;

		public readonly object additionalData;

		/// <summary>
		/// addData can be left out, which leaves additionalData null.
		/// </summary>
		public UnitCollectionChangeData(int cIndex, int uTemplateID, int uInstanceID, object addData = null)
		{
			this.collectionIndex = cIndex;
			this.unitTemplateID = uTemplateID;
			this.unitInstanceID = uInstanceID;
			this.additionalData = addData;
		}
	}
}
