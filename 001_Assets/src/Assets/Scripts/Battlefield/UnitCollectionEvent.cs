/*
 * A handler in customCollection that receives one UnitCollectionChangeData describing a change.
 */
namespace customCollection
{
    public delegate void UnitCollectionEvent(UnitCollectionChangeData data);
}
