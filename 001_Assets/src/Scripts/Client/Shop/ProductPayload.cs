// what a product gives
public struct ProductPayload
{
	public ResourceCount[] resources;

	public ResourceCount resource
	{
		get { return resources[0]; }
	}
}
