/*
 * An empty static class in the taltalia.utils namespace; it declares no constants.
 */
namespace taltalia.utils
{
    public static class Constants
    {
    }
}
