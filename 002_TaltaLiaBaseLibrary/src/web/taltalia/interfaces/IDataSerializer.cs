/*
 * Contract for turning any object into a byte array.
 */
namespace taltalia.interfaces {
    public interface IDataSerializer {
		byte[] SerializeObject(object o);
	}
}
