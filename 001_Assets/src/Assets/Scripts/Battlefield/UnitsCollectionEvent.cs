/*
 * A handler that receives an array of UnitCollectionChangeData, several collection changes at
 * once.
 */
namespace customCollection
{
    public delegate void UnitsCollectionEvent(UnitCollectionChangeData[] data);
}
