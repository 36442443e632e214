/*
 * Plain pair of a rate and a count, with no serialization attributes.
 */
namespace taltalia.model.holder
{
    public class RateHolder
    {
        public int Rate;
        public int Count;
    }
}
